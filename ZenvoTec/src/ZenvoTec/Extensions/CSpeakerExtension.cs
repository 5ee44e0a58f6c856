/*
 * Builds a CContactExt for the given owner from a conference speaker by copying its identity,
 * name, company and picture into a new CContact with a single phone entry.
 */
namespace ZenvoTec.Extensions
{
    using System.Collections.ObjectModel;
    using DorsaLix;

    public static class CSpeakerExtension
    {
        /// <summary>
        /// Convert speaker to CContact.
        /// </summary>
        /// <param name="speaker">The speaker.</param>
        /// <param name="ownerUser"></param>
        /// <returns></returns>
        public static CContactExt ToContactExt(this CSpeaker speaker, CUser ownerUser)
        {
            var user = new CContact()
            {
                Guid = speaker.UserGuid,
                PersonGuid = speaker.PersonGuid,
                Firstname = speaker.Firstname,
                Lastname = speaker.Lastname,
                Phones = new ObservableCollection<CContactInfo>(),
                Company = speaker.Company,
                Picture = speaker.Picture
            };
            // Phones always holds exactly this one entry, even when the speaker's Phone is empty
            // or null.
            user.Phones.Add(new CContactInfo { Value = speaker.Phone });
            
            return new CContactExt(user, ownerUser, null);
        }
    }
}
