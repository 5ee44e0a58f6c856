/*
 * Plain value struct holding three short fields, with no behavior.
 */
using System.Security;
namespace MXAPI
{
     public struct DNGINFO
     {
          public short LPT_Nr;
          public short LPT_Adr;
          public short DNG_Cnt;
     }
}
