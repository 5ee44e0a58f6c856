/*
 * Plain record of a writer's display name, group, owner and writing flag, with no change
 * notifications.
 */
namespace ZenvoTec
{
  public class CPrattleWriter
  {
    public string GroupGuid { get; set; }
    public string DisplayName { get; set; }
    public bool IsWriting { get; set; }
    public string OwnerGuid { get; set; }
  }
}
