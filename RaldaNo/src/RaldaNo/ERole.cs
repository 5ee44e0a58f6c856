/*
 * Role values are explicit and spaced by ten from CanManageParameters at 10, except
 * CanManageAdminUsers at 200; no member is 0, so default(ERole) names no member.
 */
namespace RaldaNo
{
    public enum ERole
    {
        CanManageAdminUsers = 200,
        CanManageLicences = 130,
        CanManagePaymentInfos = 120,
        CanManageRoles = 110,
        CanManageTwsServer = 100,
        CanManageApiKeys = 90,
        CanManageContainers = 80,
        CanManageCompanies = 70,
        CanManageDomains = 60,
        CanManageTwsUsers = 50,
        CanManagePbxLinks = 40,
        CanManageDirectories = 30,
        CanManagePhoneQueues = 20,
        CanManageParameters = 10
    }
}
