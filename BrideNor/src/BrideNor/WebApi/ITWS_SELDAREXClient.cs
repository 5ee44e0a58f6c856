namespace BrideNor.WebApi
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.7.0.0 (NJsonSchema v10.1.24.0 (Newtonsoft.Json v9.0.0.0))")]
    public interface ITWS_SELDAREXClient
    {
        System.Threading.Tasks.Task<string> TestAsync(string username);
        System.Threading.Tasks.Task<string> TestAsync(string username, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<DorsaLix.CContact> GetGroupCollabAsync(string guidToken, string guidGC);
        System.Threading.Tasks.Task<DorsaLix.CContact> GetGroupCollabAsync(string guidToken, string guidGC, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<DorsaLix.CContact>> GetMyGroupCollabAsync(string guidToken);
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<DorsaLix.CContact>> GetMyGroupCollabAsync(string guidToken, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<DorsaLix.CContact> SetContactListCollaborativeAsync(string guidToken, string guidContactsList);
        System.Threading.Tasks.Task<DorsaLix.CContact> SetContactListCollaborativeAsync(string guidToken, string guidContactsList, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<DorsaLix.CContact> CreateDuoAsync(string guidToken, string user2guid);
        System.Threading.Tasks.Task<DorsaLix.CContact> CreateDuoAsync(string guidToken, string user2guid, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<DorsaLix.CContact> AddParticipantsAsync(string guidToken, string guidGroupCollab, System.Collections.Generic.IEnumerable<string> participants);
        System.Threading.Tasks.Task<DorsaLix.CContact> AddParticipantsAsync(string guidToken, string guidGroupCollab, System.Collections.Generic.IEnumerable<string> participants, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<DorsaLix.CContact> RemoveParticipantsAsync(string guidToken, string guidGroupCollab, System.Collections.Generic.IEnumerable<string> participants);
        System.Threading.Tasks.Task<DorsaLix.CContact> RemoveParticipantsAsync(string guidToken, string guidGroupCollab, System.Collections.Generic.IEnumerable<string> participants, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task DeleteAsync(string guidToken, string guidGroupCollab);
        System.Threading.Tasks.Task DeleteAsync(string guidToken, string guidGroupCollab, System.Threading.CancellationToken cancellationToken);

    }
}
