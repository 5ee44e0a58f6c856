namespace ZenvoTec
{
    /// <summary>
    /// The MIME type of a file from its name, over the framework's System.Web.MimeMapping table ("application/octet-stream" when unknown).
    /// </summary>
    public static class MimeTypes
    {
        public static string GetContentType(string fileName)
        {
            return System.Web.MimeMapping.GetMimeMapping(fileName);
        }
    }
}
