namespace ZenvoTec
{
    /// <summary>
    /// The MIME type of a file from its name. Not in the repository: written from its callers, over
    /// the framework's System.Web.MimeMapping table ("application/octet-stream" when unknown).
    /// </summary>
    public static class MimeTypes
    {
        public static string GetContentType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName);
        }
    }
}
