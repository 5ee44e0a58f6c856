/*
 * Carries the description of one Exchange folder: its id, name, owner GUID, path, a default flag,
 * a username and the Service it belongs to. Callers fill it through properties and Get/Set method
 * pairs, which store values as given without checks.
 */
namespace ExchangeFolders {
    using Independentsoft.Exchange;

    /// <summary>
    /// Klasse für Exchange-Contact-Ordnerstrukturen
    /// </summary>
    internal class FolderInfo
    {
        private bool isDefault = false;
        private string path = null;
        private Service service = null;
        private string username = null;

        public FolderId Id { get; set; }

        public bool GetIsDefault() {
            return isDefault;
        }

        public void SetIsDefault(bool value) {
            isDefault = value;
        }

        public string Name { get; set; }

        public string OwnerGuid { get; set; }

        public string GetPath() {
            return path;
        }

        public void SetPath(string value) {
            path = value;
        }

        /// <summary>
        /// With an owner or path set, the result is "path|OwnerGuid|Name" with null parts left
        /// empty, so path null and owner "g" give "|g|Name"; otherwise only Name is returned.
        /// </summary>
        public override string ToString() {
            if(
                OwnerGuid != null ||
                path != null
            )
                 return path + "|" + OwnerGuid + "|" + Name;
            else
                return Name;
        }

        public void SetUsername(string value) {
            username = value;
        }

        public Service GetService() {
            return service;
        }

        public void SetService(Service value) {
            service = value;
        }
    }
}
