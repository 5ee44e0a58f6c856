/*
 * Defines two plain data holders. CUsersData ties a user Guid string to an array of CStatsData
 * rows. CUsers describes a user by Guid, name and device. Neither class checks its input, and each
 * parameterless constructor leaves every field null.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using ZenvoTec;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using GalaSoft.MvvmLight;
using System.CodeDom.Compiler;
using BelteVel.StatsManager;


namespace ObbeLia
{
    public class CUsersData
    {
        public string userGuid;
        public CStatsData[] data;

        public CUsersData()
        {

        }
        /// <summary>
        /// The array reference is stored as given, so later changes to the caller's array show up
        /// through data.
        /// </summary>
        public CUsersData(string _userGuid, CStatsData[] _data)
        {
            userGuid = _userGuid;
            data = _data;
        }
    }



    public class CUsers
    {
        string _guid;
        string _userName;
        string _device;

        public string Guid
        {
            get
            {
                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
            }
        }

        public string Device
        {
            get
            {
                return _device;
            }

            set
            {
                _device = value;
            }
        }

        public CUsers()
        {
        }

        /// <summary>
        /// Values pass through the property setters, which store them unchanged, so null arguments
        /// stay null.
        /// </summary>
        public CUsers(string guid, string userName, string device)
        {
            Guid = guid;
            UserName = userName;
            Device = device;
        }
    }

}
