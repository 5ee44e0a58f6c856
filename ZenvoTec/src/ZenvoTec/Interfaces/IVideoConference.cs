/*
 * Builds conference link strings: an invite for a start and end time, or a direct link that
 * expires at a given time.
 */
using System;

namespace ZenvoTec.Interfaces
{
    public interface IVideoConference
    {
        string SendInviteUrl(DateTime debut, DateTime fin);

        string getDirectLink(DateTime expire);
    }
}
