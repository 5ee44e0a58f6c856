/*
 * Search box contract. ValueToSearch holds the typed text and Searching is read-only. The commands
 * make a call, transfer, divert or reset the search, and CanTransfer and CanDivert sit beside the
 * transfer and divert commands.
 */
using GalaSoft.MvvmLight.Command;

namespace ZenvoTec.Interfaces
{
    public interface ISearch
    {
        string ValueToSearch { get; set; }

        bool Searching { get; }

        bool CanTransfer { get; }

        bool CanDivert { get; }

        RelayCommand<string> CommandMakeCall { get; }

        RelayCommand CommandTransfer { get; }

        RelayCommand CommandDivert { get; }

        RelayCommand CommandSearchRest { get; }
    }
}
