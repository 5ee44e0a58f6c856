/*
 * Works out, for each call-control object (CCO) of a phone device, which call-control actions each
 * of its connections may offer, and sets up a device's starting state. Three private routines, one
 * per PBX family, share one shape. Each one dispatches on m_ccoType, makes sure every connection
 * it touches has a CCallAction, resets it, and then raises flags such as Answer, Release, Hold,
 * UnHold, Transfer, MultiTransfer, Conference or Recover. The flags come from the connection's
 * current state and, for two-line CCOs, from the other line's state. The genericCCos getter copies
 * the p_genericCCos table into an array and recomputes the flags on every read, through
 * updateCallActionVTI or updateCallActionCSTA depending on m_ProtocolType. The constructors fill
 * collections and defaults, then call getMyProperties and getMyProvider before reading settings,
 * and the remaining properties wrap backing fields.
 */
using System;
using System.Collections;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
  /// <summary>Cette classe repr√©sente un poste g√É¬©n√É¬©rique.</summary>
  public partial class CGenericDevice : IGenericDevice
  {
    /// <summary>
    /// M√©thodes  ajuter les actions de commande pour le Ylk
    /// </summary>
    private void updateCallActionYlk(CGenericCCo genericcco, int ccoLength)
    {
      // For a Ylk CCO the work depends only on the CCO's type; ccoLength matters only for a
      // connected single call, where more than one CCO turns on MultiTransfer. A CCO whose type is
      // none of the four tested here is left untouched.
      if (genericcco.m_ccoType == ECCoType.ESPO_CCO)
      {
        // An ESPO_CCO is handled through its first connection only, so m_Connections must hold at
        // least one entry; the action object is created on the first pass and reused afterwards.
        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }

        // This method only ever sets flags to true, so clearing what an earlier pass raised rests
        // on this reset, which runs before the switch.
        genericcco.m_Connections[0].m_callAction.reset();
        switch (genericcco.m_Connections[0].m_currentState)
        {
          // A ringing incoming call can be answered; a ringing outgoing call can only be released.
          // States not listed in the switch keep whatever the reset leaves.
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
            }

            break;
          case EConnectionState.CONNECTED:
            genericcco.m_Connections[0].m_callAction.Hold = true;
            genericcco.m_Connections[0].m_callAction.Release = true;
            // Example: with three CCOs on the device (ccoLength 3) a connected call offers Hold,
            // Release and MultiTransfer; with a single CCO it offers Hold and Release only.
            if (ccoLength > 1)
            {
              genericcco.m_Connections[0].m_callAction.MultiTransfer = true;
            }

            break;
          case EConnectionState.HELD:
            // A held call in a MONO_ACTIVE CCO offers UnHold only; in any other CCO state it
            // offers Release and Hold instead.
            if (genericcco.m_ccoState == ECCoState.MONO_ACTIVE)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Hold = true;
            }

            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[0].m_callAction.Release = true;
            break;
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CALLINFO)
      {
        // Call-information CCOs get an action object for every connection but no flags, so after
        // the reset none of their connections offers an action.
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }

          connection.m_callAction.reset();
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_MULTILINE)
      {

        // A multiline CCO is treated as exactly two legs at indexes 0 and 1, so m_Connections must
        // hold at least two entries. Each leg's flags depend on its own state and the other leg's
        // current state, and both legs are reset before either switch runs.
        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }

        if (genericcco.m_Connections[1].m_callAction == null)
        {
          genericcco.m_Connections[1].m_callAction = new CCallAction();
        }
        genericcco.m_Connections[0].m_callAction.reset();
        genericcco.m_Connections[1].m_callAction.reset();

        switch (genericcco.m_Connections[0].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:
            // A connected first leg adds Transfer only while the second leg is HELD; otherwise it
            // offers Hold and Release.
            if (genericcco.m_Connections[1].m_currentState == EConnectionState.HELD)
            {
              genericcco.m_Connections[0].m_callAction.Hold = true;
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Transfer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Hold = true;
              genericcco.m_Connections[0].m_callAction.Release = true;

            }
            break;

          case EConnectionState.HELD:
            // Trace for a held first leg: second leg RINGING gives Transfer only; second leg
            // CONNECTED gives UnHold; second leg also HELD gives UnHold only if this leg's
            // m_lastState is CONNECTED. Any other combination leaves this leg with no action.
            if (genericcco.m_Connections[1].m_currentState == EConnectionState.RINGING)
            {
              genericcco.m_Connections[0].m_callAction.Transfer = true;
            }
            else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            else if (genericcco.m_Connections[1].m_currentState == EConnectionState.HELD && genericcco.m_Connections[0].m_lastState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            break;

          case EConnectionState.FAILED:

            genericcco.m_Connections[0].m_callAction.Release = true;
            break;

        }


        // The second leg mirrors the first, with leg 0 as the other line, except that a held
        // second leg gets no Transfer when the first leg is ringing. Example: both legs HELD, leg
        // 0 last CONNECTED and leg 1 last RINGING, so only leg 0 gets UnHold.
        switch (genericcco.m_Connections[1].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[1].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:

            if (genericcco.m_Connections[0].m_currentState == EConnectionState.HELD)
            {
              genericcco.m_Connections[1].m_callAction.Hold = true;
              genericcco.m_Connections[1].m_callAction.Release = true;
              genericcco.m_Connections[1].m_callAction.Transfer = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Hold = true;
              genericcco.m_Connections[1].m_callAction.Release = true;

            }
            break;

          case EConnectionState.HELD:
            if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[1].m_callAction.UnHold = true;
            }
            else if (genericcco.m_Connections[0].m_currentState == EConnectionState.HELD && genericcco.m_Connections[1].m_lastState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[1].m_callAction.UnHold = true;
            }
            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[1].m_callAction.Release = true;
            break;
        }


      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CONFERENCE)
      {
        // All conference connections are prepared and reset in this first pass before any flag is
        // set in the second.
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }
          connection.m_callAction.reset();
        }

        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          switch (connection.m_currentState)
          {
            case EConnectionState.CONNECTED:
              // Flags for a connected member depend on m_pbxType: Hold for every PBX except
              // SPECTEL, Release always, and Recover for every PBX except YEALINK and SPECTEL.
              // Held members get UnHold only; other states get nothing.
              if (m_pbxType != EPbxType.SPECTEL)
              {
                connection.m_callAction.Hold = true;
              }
              connection.m_callAction.Release = true;
              if (m_pbxType != EPbxType.YEALINK && m_pbxType != EPbxType.SPECTEL)
              {
                connection.m_callAction.Recover = true;
              }
              break;
            case EConnectionState.HELD:
              connection.m_callAction.UnHold = true;
              break;
          }
        }
      }
    }

    /// <summary>
    /// M√é¬©thode pour ajuster les actions de controle d'appel dans le cas MX-ONE
    /// </summary>
    private void updateCallActionMxOne(CGenericCCo[] genericccos, int i)
    {
      // MX-ONE variant: it takes the whole CCO array and the index of the CCO to update, because
      // Transfer on a single call depends on the other CCO. Its cases match the Ylk variant except
      // for that Transfer rule, Conference on multiline legs, and no Recover for conference
      // members.
      CGenericCCo genericcco = genericccos[i];

      if (genericcco.m_ccoType == ECCoType.ESPO_CCO)
      {
        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }

        genericcco.m_Connections[0].m_callAction.reset();
        switch (genericcco.m_Connections[0].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
            }

            break;
          case EConnectionState.CONNECTED:
            genericcco.m_Connections[0].m_callAction.Hold = true;
            genericcco.m_Connections[0].m_callAction.Release = true;
            // Transfer is offered only when the device has exactly two CCOs and the other one is
            // MONO_ACTIVE. Example: Length 2, i 0 and genericccos[1] MONO_ACTIVE give Hold,
            // Release and Transfer; with three CCOs no Transfer is set whatever their states.
            // Which CCO sits at index 0 follows the order in which the array was built.
            if (genericccos.Length == 2)
            {
              if ((i == 0) && (genericccos[1].m_ccoState == ECCoState.MONO_ACTIVE))
              {
                genericcco.m_Connections[0].m_callAction.Transfer = true;
              }
              else if ((i == 1) && (genericccos[0].m_ccoState == ECCoState.MONO_ACTIVE))
              {
                genericcco.m_Connections[0].m_callAction.Transfer = true;
              }
            }

            break;
          case EConnectionState.HELD:
            if (genericcco.m_ccoState == ECCoState.MONO_ACTIVE)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Hold = true;
            }

            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[0].m_callAction.Release = true;
            break;
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CALLINFO)
      {
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }

          connection.m_callAction.reset();
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_MULTILINE)
      {

        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }

        if (genericcco.m_Connections[1].m_callAction == null)
        {
          genericcco.m_Connections[1].m_callAction = new CCallAction();
        }
        genericcco.m_Connections[0].m_callAction.reset();
        genericcco.m_Connections[1].m_callAction.reset();

        switch (genericcco.m_Connections[0].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:
            // With the other leg HELD, a connected leg here also offers Conference besides
            // Transfer; the MX-ONE multiline cases are the only places in this file that raise
            // Conference.
            if (genericcco.m_Connections[1].m_currentState == EConnectionState.HELD)
            {
              genericcco.m_Connections[0].m_callAction.Hold = true;
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Transfer = true;
              genericcco.m_Connections[0].m_callAction.Conference = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Hold = true;
              genericcco.m_Connections[0].m_callAction.Release = true;

            }
            break;

          case EConnectionState.HELD:
            if (genericcco.m_Connections[1].m_currentState == EConnectionState.RINGING)
            {
              genericcco.m_Connections[0].m_callAction.Transfer = true;
            }
            else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            else if (genericcco.m_Connections[1].m_currentState == EConnectionState.HELD && genericcco.m_Connections[0].m_lastState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            break;

          case EConnectionState.FAILED:

            genericcco.m_Connections[0].m_callAction.Release = true;
            break;

        }


        switch (genericcco.m_Connections[1].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[1].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:

            if (genericcco.m_Connections[0].m_currentState == EConnectionState.HELD)
            {
              genericcco.m_Connections[1].m_callAction.Hold = true;
              genericcco.m_Connections[1].m_callAction.Release = true;
              genericcco.m_Connections[1].m_callAction.Transfer = true;
              genericcco.m_Connections[1].m_callAction.Conference = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Hold = true;
              genericcco.m_Connections[1].m_callAction.Release = true;

            }
            break;

          case EConnectionState.HELD:
            if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[1].m_callAction.UnHold = true;
            }
            else if (genericcco.m_Connections[0].m_currentState == EConnectionState.HELD && genericcco.m_Connections[1].m_lastState == EConnectionState.CONNECTED)
            {
              genericcco.m_Connections[1].m_callAction.UnHold = true;
            }
            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[1].m_callAction.Release = true;
            break;
        }


      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CONFERENCE)
      {
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }

          connection.m_callAction.reset();
        }
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          switch (connection.m_currentState)
          {
            // Connected conference members get Hold (except on SPECTEL) and Release; unlike the
            // Ylk variant, Recover is never set here.
            case EConnectionState.CONNECTED:
              if (m_pbxType != EPbxType.SPECTEL)
              {
                connection.m_callAction.Hold = true;
              }
              connection.m_callAction.Release = true;
              break;

            case EConnectionState.HELD:
              connection.m_callAction.UnHold = true;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Methodes pour ajuster les actions de commande dans le cas CSTA - Panasonic
    /// </summary>
    private void updateCallActionCSTAPanasonic(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
    {
      // CSTA Panasonic variant: genericcco is the CCO being updated, and genericccos with i locate
      // it among all CCOs for the two transfer helpers. Compared with the other variants, a
      // connected multiline leg whose partner is held offers no Hold, and held or answered
      // multiline legs get no action.
      if (genericcco.m_ccoType == ECCoType.ESPO_CCO)
      {
        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }
        genericcco.m_Connections[0].m_callAction.reset();
        switch (genericcco.m_Connections[0].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
              // The helper is called as a statement, so any change it makes happens inside it and
              // not through a value used here.
              allowTransferForDelivered(genericccos, i);
            }

            break;

          case EConnectionState.CONNECTED:
            genericcco.m_Connections[0].m_callAction.Hold = true;
            genericcco.m_Connections[0].m_callAction.Release = true;

            // Transfer on a connected single call is decided by allowTransferForEstablished from
            // the full CCO array and this CCO's index, instead of the CCO-count tests used in the
            // other variants.
            if (allowTransferForEstablished(genericccos, i))
            {
              genericcco.m_Connections[0].m_callAction.Transfer = true;
            }

            break;
          case EConnectionState.HELD:
            if (genericcco.m_ccoState == ECCoState.MONO_ACTIVE)
            {
              genericcco.m_Connections[0].m_callAction.UnHold = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Hold = true;
            }

            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[0].m_callAction.Release = true;
            break;
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CALLINFO)
      {
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }

          connection.m_callAction.reset();
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_MULTILINE)
      {
        if (genericcco.m_Connections[0].m_callAction == null)
        {
          genericcco.m_Connections[0].m_callAction = new CCallAction();
        }
        if (genericcco.m_Connections[1].m_callAction == null)
        {
          genericcco.m_Connections[1].m_callAction = new CCallAction();
        }

        genericcco.m_Connections[0].m_callAction.reset();
        genericcco.m_Connections[1].m_callAction.reset();

        switch (genericcco.m_Connections[0].m_currentState)
        {
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[0].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:
            // Unlike the other variants, a connected first leg whose partner is HELD offers
            // Release and Transfer without Hold.
            if (genericcco.m_Connections[1].m_currentState == EConnectionState.HELD)
            {
              genericcco.m_Connections[0].m_callAction.Release = true;
              genericcco.m_Connections[0].m_callAction.Transfer = true;

            }
            else
            {
              genericcco.m_Connections[0].m_callAction.Hold = true;
              genericcco.m_Connections[0].m_callAction.Release = true;
            }

            break;

          case EConnectionState.FAILED:

            genericcco.m_Connections[0].m_callAction.Release = true;
            break;
          // ANSWERED and HELD are listed with no action, so a held multiline leg in this variant
          // gets no flag at all, not even UnHold.
          case EConnectionState.ANSWERED:
            break;
          case EConnectionState.HELD:
            break;
        }

        switch (genericcco.m_Connections[1].m_currentState)
        {
          case EConnectionState.ANSWERED:
            break;
          case EConnectionState.HELD:
            break;
          case EConnectionState.RINGING:
            if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.IN)
            {
              genericcco.m_Connections[1].m_callAction.Answer = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Release = true;
            }
            break;
          case EConnectionState.CONNECTED:

            // The second leg offers Release and Transfer when CONNECTED while the first leg is
            // held. Otherwise it offers Hold and Release, like the first leg.
            if (genericcco.m_Connections[0].m_currentState == EConnectionState.HELD)
            {

              genericcco.m_Connections[1].m_callAction.Release = true;
              genericcco.m_Connections[1].m_callAction.Transfer = true;
            }
            else
            {
              genericcco.m_Connections[1].m_callAction.Hold = true;
              genericcco.m_Connections[1].m_callAction.Release = true;
            }
            break;
          case EConnectionState.FAILED:
            genericcco.m_Connections[1].m_callAction.Release = true;
            break;
        }
      }
      else if (genericcco.m_ccoType == ECCoType.ESPO_CONFERENCE)
      {
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          if (connection.m_callAction == null)
          {
            connection.m_callAction = new CCallAction();
          }

          connection.m_callAction.reset();
        }
        foreach (CGenericConnection connection in genericcco.m_Connections)
        {
          switch (connection.m_currentState)
          {
            // Connected conference members may only be released here; no Hold or Recover is
            // offered, whatever the PBX type.
            case EConnectionState.CONNECTED:
              connection.m_callAction.Release = true;

              break;
            case EConnectionState.HELD:
              connection.m_callAction.UnHold = true;
              break;
          }
        }
      }
    }

    #region Constructeurs
    /// <summary>Constructeur.</summary>
    public CGenericDevice()
    {
      // The parameterless constructor sets defaults only. It reads no domain, application or
      // parameter store and does not assign m_Device, m_WebClients, m_Intercoms or m_domainGuid.
      // It also sets m_UserName and m_fakeSingleStepTrans, which the other constructors leave
      // alone.
      p_UserEnabled = true;
      m_SIPRegisteringTimeout = 1800;
      m_DeviceType = EServiceDeviceType.DEVICE_TYPE_PHONE;
      m_Delivered = new ArrayList();
      m_Held = new ArrayList();
      m_UserName = "default";
      m_LastError = EServerError.ERROR_UNDEFINED;
      m_cpNumber = null;
      m_needToReconnect = false;
      m_forwardInfo = new DorsaLix.CForwardInfo();
      OnDeviceEvent = null;
      m_lastActionDate = System.DateTime.Now;
      m_lastDeviceAction = EDeviceAction.NULL_ACTION;

      m_fakeSingleStepTrans = false;
      m_vmNumberOfMessage = 0;
      m_changeDynamicID = false;
      // Sync Or Async
      isNameServiceAsync = true;
      // The counter is incremented first and the new value stored, so m_countId is one more than
      // the counter's previous value.
      m_countId = ++m_countDeviceInitialized;
    }

    /// <summary>Constructeur.</summary>
    /// <param name="szDevice">L'identifiant du poste.</param>
    /// <param name="domain">Le domaine du poste.</param>
    /// <param name="deviceType">The device type</param>
    /// <param name="genericApplication">Generic application</param>
    public CGenericDevice(
        string szDevice,
        DorsaLix.CDomain domain,
        EServiceDeviceType deviceType,
        ref CGenericApplication genericApplication)
    {
      // This constructor builds a device from its number and domain. It sets collections and
      // defaults, records the domain Guid and the application, loads properties and provider, and
      // then reads settings.
      p_UserEnabled = true;
      m_SIPRegisteringTimeout = 1800;
      TWS_Logger.ClTrace.WriteLine("CGenericDevice {0} {1}", new object[2] { szDevice, domain.Name });
      m_Device = szDevice;
      m_DeviceType = deviceType;
      m_WebClients = new CGenericWebClientList();
      m_Delivered = new ArrayList();
      m_Held = new ArrayList();
      m_Intercoms = new Hashtable();
      m_LastError = EServerError.ERROR_UNDEFINED;
      m_cpNumber = null;
      m_needToReconnect = false;
      m_forwardInfo = new DorsaLix.CForwardInfo();
      OnDeviceEvent = null;
      m_lastActionDate = System.DateTime.Now;
      m_lastDeviceAction = EDeviceAction.NULL_ACTION;
      // Sync or async
      isNameServiceAsync = true;
      // m_domainGuid has to be set before the settings reads below, which are all keyed by it
      // except WatchDog.
      m_domainGuid = domain.Guid;
      m_genericApplication = genericApplication;
      m_autoAnswserPickupCall = false;
      m_autoClearedOnDisconnect = false;
      m_vmNumberOfMessage = 0;
      // These two calls run before any settings read, so the WatchDog lookup keyed by m_UserGuid
      // sees whatever m_UserGuid holds after they return.
      getMyProperties();
      getMyProvider();

      m_WatchDogCall = CContext.Controllers.Parameters.GetValue("WatchDog", false, m_UserGuid);

      // Each setting is looked up by name with a second argument of the matching type (false, 100,
      // empty string), scoped to the device's domain Guid.
      m_waitBeforeAutoAnswer = CContext.Controllers.Parameters.GetValue("waitBeforeAutoAnswer", 100, m_domainGuid);
      m_diverCallQueueAsPickup = CContext.Controllers.Parameters.GetValue("diverCallQueueAsPickup", false, m_domainGuid);

      m_BypassForwardCodeForQueues = CContext.Controllers.Parameters.GetValue("BypassForwardCodeForQueues", string.Empty, m_domainGuid);
      m_changeDynamicID = CContext.Controllers.Parameters.GetValue("ChangeDynamicID", false, m_domainGuid);
      // The counter is incremented after all setup, so the number logged next is the one stored in
      // m_countId.
      m_countId = ++m_countDeviceInitialized;
      TWS_Logger.CLogger.Info("New CGenericDevice(" + m_countId.ToString() + ") created {0} :{1}", new object[2] { szDevice, domain.Name });
    }
    /// <summary>Constructeur.</summary>
    /// <param name="device">Le poste.</param>
    /// <param name="domain">Le domaine du poste.</param>
    /// <param name="deviceType">The device type</param>
    public CGenericDevice(
        DorsaLix.CDevice device,
        CDomain domain,
        EServiceDeviceType deviceType,
        ref CGenericApplication genericApplication)
    {
      // This constructor follows the same steps as the string-based one but takes the number from
      // device.Number, so a change to either constructor needs the same change in the other.
      p_UserEnabled = true;
      m_SIPRegisteringTimeout = 1800;
      TWS_Logger.ClTrace.WriteLine("CGenericDevice {0} {1}", new object[2] { device.Number, domain.Name });
      m_Device = device.Number;
      m_DeviceType = deviceType;
      m_WebClients = new CGenericWebClientList();
      m_Delivered = new ArrayList();
      m_Held = new ArrayList();
      m_Intercoms = new Hashtable();
      m_LastError = EServerError.ERROR_UNDEFINED;
      m_cpNumber = null;
      m_needToReconnect = false;
      m_forwardInfo = new DorsaLix.CForwardInfo();
      OnDeviceEvent = null;
      m_lastActionDate = System.DateTime.Now;
      m_lastDeviceAction = EDeviceAction.NULL_ACTION;
      // Sync or async
      isNameServiceAsync = true;
      m_domainGuid = domain.Guid;
      m_genericApplication = genericApplication;
      m_autoAnswserPickupCall = false;
      m_autoClearedOnDisconnect = false;
      m_vmNumberOfMessage = 0;
      getMyProperties();
      getMyProvider();

      m_WatchDogCall = CContext.Controllers.Parameters.GetValue("WatchDog", false, m_UserGuid);

      m_waitBeforeAutoAnswer = CContext.Controllers.Parameters.GetValue("waitBeforeAutoAnswer", 100, m_domainGuid);
      m_diverCallQueueAsPickup = CContext.Controllers.Parameters.GetValue("diverCallQueueAsPickup", false, m_domainGuid);

      m_BypassForwardCodeForQueues = CContext.Controllers.Parameters.GetValue("BypassForwardCodeForQueues", string.Empty, m_domainGuid);

      m_changeDynamicID = CContext.Controllers.Parameters.GetValue("ChangeDynamicID", false, m_domainGuid);
      m_countId = ++m_countDeviceInitialized;
      TWS_Logger.CLogger.Info("New CGenericDevice(" + m_countId.ToString() + ") created {0} :{1}", new object[2] { device.Number, domain.Name });
    }
    #endregion
    /// <summary>
    /// Returns generic CCOs list.
    /// </summary>
    public CGenericCCo[] genericCCos
    {
      get
      {
        int i = 0;
        // A missing table is created empty, so a device with no CCOs yields a zero-length array
        // instead of failing.
        if (p_genericCCos == null)
        {
          p_genericCCos = new Hashtable();
        }
        CGenericCCo[] agenericCCo = new CGenericCCo[p_genericCCos.Count];

        // Every read resets m_currentRingTone to DEFAULT before the action updates run, so reading
        // this property changes device state.
        m_currentRingTone = ERingTone.DEFAULT;

        // The array follows the Hashtable's enumeration order, which is not insertion order; any
        // rule that looks at other CCOs by position depends on that order.
        foreach (DictionaryEntry de in p_genericCCos)
        {
          agenericCCo[i] = (CGenericCCo)de.Value;
          i++;
        }

        // M√©thodes g√©n√®res des actions de commande pour les CCO
        for (i = 0; i < agenericCCo.Length; i++)
        {
          // Flags are recomputed on every get. Under the VTI protocol each CCO is updated on its
          // own; any other protocol passes the whole array and the index.
          if (m_ProtocolType == EProtocol.PROTOCOL_VTI)
          {
            updateCallActionVTI(agenericCCo[i]);
          }
          else
          {
            updateCallActionCSTA(agenericCCo, i);
          }
        }
        return agenericCCo;
      }
      // Assignments have no effect; the getter always rebuilds the list from p_genericCCos.
      set
      {
      }
    }
    /// <summary>Permet de g√É¬©rer le num√É¬©ro de la messagerie vocale
    /// associ√É¬©e au poste.</summary>
    public string m_vmNumber
    {
      get
      {
        return p_vmNumber;
      }
      set
      {
        p_vmNumber = value;
      }
    }

    /// <summary>Permet de g&eacute;rer la liste des clients
    /// associ&eacute;s au poste.</summary>
    public CGenericWebClientList m_WebClients
    {
      get
      {
        return p_WebClients;
      }
      set
      {
        p_WebClients = value;
      }
    }

    /// <summary>
    /// Get the last error. 
    /// </summary>
    public EServerError m_LastError
    {
      get
      {
        return p_LastError;
      }
      set
      {
        p_LastError = value;
      }
    }

    /// <summary>
    /// Get the current Action.
    /// </summary>
    public EDeviceAction m_currentAction
    {
      get
      {
        return p_currentAction;
      }
      set
      {
        p_currentAction = value;
      }
    }
    /// <summary>Permet de gerer le nombre de message pour le voice mail de l'utilisateur</summary>
    public int m_vmNumberOfMessage
    {
      get
      {
        return p_vmNumberOfMessage;
      }
      set
      {
        p_vmNumberOfMessage = value;
      }
    }
    /// <summary>Permet de gerer le type de la note de l'agent UCCX.</summary>
    public int m_agentState
    {
      get
      {
        return p_agentState;
      }
      set
      {
        p_agentState = value;
      }
    }
    /// <summary>Permet de gerer le type de group pour l'agent.</summary>
    public string m_agentGroup
    {
      get
      {
        return p_agentGroup;
      }
      set
      {
        p_agentGroup = value;
      }
    }

    /// <summary>
    /// Get Forwarding information
    /// </summary>
    public DorsaLix.CForwardInfo m_ForwardInfo
    {
      // This property is read-only and returns the CForwardInfo object that each parameterized
      // constructor creates, so callers can change that object through it but cannot replace it.
      get
      {
        return m_forwardInfo;
      }
    }

    public string m_autoAnswerFrom
    {
      get
      {
        return p_autoAnswerFrom;
      }
      set
      {
        p_autoAnswerFrom = value;
      }
    }

    public string m_autoAnswerFromCaller
    {
      get
      {
        return p_autoAnswerFromCaller;
      }
      set
      {
        p_autoAnswerFromCaller = value;
      }
    }

    public string m_conferenceBridge
    {
      get
      {
        return p_conferenceBridge;
      }
      set
      {
        p_conferenceBridge = value;
      }
    }

    /// <summary>
    /// Unique ID for the conference bridge device
    /// </summary>
    public int m_conferenceBridgeId
    {
      get
      {
        return p_conferenceBridgeId;
      }
      set
      {
        p_conferenceBridgeId = value;
      }
    }
    /// <summary>
    /// Is the SIP device registered by the TWS.
    /// </summary>
    public bool m_isSIPDeviceInitiated
    {
      // Return if the sip device was registered by TWS
      get
      {
        return p_isSIPDeviceInitiated;
      }
      set
      {
        p_isSIPDeviceInitiated = value;
      }
    }

    /// <summary>
    /// Is the VM for this device handle by TWS (Function Boxes)
    /// </summary>
    public bool m_VMTWSFIRST
    {
      get
      {
        return p_VMTWSFIRST;
      }
      set
      {
        p_VMTWSFIRST = value;
      }
    }
  }
}
