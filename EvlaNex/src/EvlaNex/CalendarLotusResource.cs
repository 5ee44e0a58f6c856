/*
 * Pairs a user contact with that user's collaboration infos.
 */
using DorsaLix;

namespace EvlaNex
{
    internal class CalendarLotusResource
    {
        public CContact User { get; set; }
        public CCollaborationInfos CollaborationInfos { get; set; }
    }
}
