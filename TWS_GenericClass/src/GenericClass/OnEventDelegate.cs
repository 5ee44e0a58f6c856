namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Description résumée de OnEventDelegate.
    /// D)finit la signature de la procedure permettant d'envoyer des )v)nements CTI
    /// en streaming ou en push.
    /// </summary>
    public delegate void OnEventDelegate(object genericEvent);
}
