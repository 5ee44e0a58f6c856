/*
 * Wraps one search's matches with flags derived from Count and ErrorMessage.
 */
namespace DorsaLix
{
    public class CSearchIndexResult<T> where T : class
    {
        public T[] Result { get; set; }
        /// <summary>
        /// Both flags read Count, not Result's length; e.g. Count 120 with MaxResult 100 gives
        /// TooManyResult true, and with MaxResult left at 0 any positive Count does.
        /// </summary>
        public bool NoResult => Count == 0;
        public bool TooManyResult => Count > MaxResult;

        public int Count { get; set; }
        public int MaxResult { get; set; }

        public string SearchValue { get; set; }
        public bool Error => !string.IsNullOrEmpty(ErrorMessage);
        public string ErrorMessage { get; set; }
    }
}
