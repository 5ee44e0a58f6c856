/*
 * Declares security operations: membership checks and removals for groups and applications, free
 * audio and video channel counts, and licence handling through a dongle ident, a status list,
 * saving and cleaning.
 */
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface ISecurityController
    {
        /// <summary>
        /// Both Can methods take an array of guids and return one bool for the whole batch, not one
        /// per entry.
        /// </summary>
        bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup);
        bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication);
        void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);
        void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication);
        void DeleteGroups(string[] guidsGroups);
        /// <summary>
        /// Takes a user guid and candidate application guids and returns a string array.
        /// </summary>
        string[] DropUnauthorizedApplications(string guidUser, string[] guidsApplications);
        int GetFreeAudioChannelLicences();
        int GetFreeVideoChannelLicences();
        #region Remoting

        int RemotingTest();
        #endregion

        #region Licences

        string GetDongleIdent();
        CLicenceInfos[] GetLicencesStatus();
        /// <summary>
        /// Takes licence file content as a string and returns an int.
        /// </summary>
        int SaveLicenceFile(string content);
        void CleanLicences();
        #endregion
    }
}
