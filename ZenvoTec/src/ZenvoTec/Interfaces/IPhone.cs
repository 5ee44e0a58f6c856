using RaldaNo;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Représente les téléphones des Directory.
    /// </summary>
    public interface IPhone
    {
        /// <summary>
        /// Id du document.
        /// </summary>
        string Guid { get; set; }

        /// <summary>
        /// Numéro de téléphone sans mise à jour.
        /// </summary>
        string PhoneNumber { get; set; }

        /// <summary>
        /// Is it a deletable for edit.
        /// </summary>
        bool IsDeletable { get; }

        /// <summary>
        /// Outgoing settings for this phone entry.
        /// </summary>
        string OutSet { get; set; }

        EPhoneType PhoneType { get; set; }
    }
}
