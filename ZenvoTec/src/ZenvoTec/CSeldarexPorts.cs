/*
 * Reads a JSON configuration of server endpoints into typed port values. The constructor reads the
 * two flags with fixed defaults, then uses reflection to find every public PortValue property. It
 * fills each one through createData, using the property's own name as the JSON key. Adding a
 * PortValue property is thus enough to have it read from a JSON entry of the same name.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace ZenvoTec
{
    public class CTwsPorts
    {
        public string DefaultServername { get; private set; }
        public bool UseSSL { get; private set; }

        public bool UseHTTP { get; private set; }

        public PortValue NETTCP { get; private set; }
        public PortValue WEBSVCV4 { get; private set; }
        public PortValue WEBSVCSV4 { get; private set; }
        public PortValue V4 { get; private set; }
        public PortValue WEBSVC { get; private set; }
        public PortValue V4ALL { get; private set; }
        public PortValue WEBSOCKET { get; private set; }
        public PortValue JSON { get; private set; }
        public PortValue WEBAPI { get; private set; }
        public PortValue SIGNALR { get; private set; }
        public PortValue FILESVC { get; private set; }
        public PortValue WEBSVCS { get; private set; }
        public PortValue WEBSOCKETS { get; private set; }
        public PortValue JSONS { get; private set; }
        public PortValue WEBAPIS { get; private set; }
        public PortValue SIGNALRS { get; private set; }
        public PortValue CONFERENCE { get; private set; }
        public PortValue FILESVCS { get; private set; }
        public PortValue REMOTE { get; private set; }

        public PortValue SUPEVT { get; private set; }
        public PortValue ALLRMTEVT { get; private set; }
        public PortValue PJSIPSVC { get; private set; }


        public CTwsPorts(string json, string defaultServername)
        {
            DefaultServername = defaultServername;

            // JObject.Parse throws on invalid JSON, and the (bool) casts below throw if a flag's
            // value can't be converted, so a bad file fails construction.
            var jsonObject = JObject.Parse(json);

            if (jsonObject.TryGetValue("UseSSL", out var valueUseSSL))
                UseSSL = (bool) valueUseSSL;
            else UseSSL = true; // force using SSL

            if (jsonObject.TryGetValue("UseHTTP", out var valueUseHTTP))
                UseHTTP = (bool)valueUseHTTP;
            else UseHTTP = false;

            // Check all property anc replace value's field  with propoerty read  in the json file  
            var properties = GetType().GetProperties()
                .Where(u => u.PropertyType == typeof(PortValue));
            foreach (var propertyInfo in properties)
            {
                var portValue = createData(propertyInfo.Name, defaultServername, jsonObject);
                // SetValue reaches the private setters; a port property with no usable JSON entry
                // gets PortValue(null, 0) rather than staying unset.
                propertyInfo.SetValue(this, portValue);
            }
        }

        /// <summary>
        /// Accepts 'port' or 'host:port'. A bare port takes its host from the sibling key
        /// '&lt;entry&gt;_IP' when present, even if empty, and otherwise from defaultServername.
        /// E.g. 'JSON': '9000' with no JSON_IP gives (defaultServername, 9000), while 'WEBAPI':
        /// 'srv1:8080' gives (srv1, 8080). Missing or blank entries and values with more than one
        /// colon give (null, 0). A port that doesn't parse becomes 0, because TryParse leaves it at
        /// zero.
        /// </summary>
        private PortValue createData(string entryName, string defaultServername, JObject jsonObject)
        {
            var entryValue = (string)jsonObject[entryName];
            if (!string.IsNullOrWhiteSpace(entryValue))
            {
                var tmp = entryValue.Split(':');
                if (tmp.Length == 1)
                {
                    int.TryParse(tmp[0], out var portValue);

                    var servername = (string) jsonObject[entryName + "_IP"];
                    if (servername != null)
                    {
                        return new PortValue(servername, portValue);
                    }

                    return new PortValue(defaultServername, portValue);
                }

                if (tmp.Length == 2)
                {
                    int.TryParse(tmp[1], out var portValue);
                    return new PortValue(tmp[0], portValue);
                }
            }
            return new PortValue(null, 0);
        }

        public struct PortValue
        {
            public int Port { get; private set; }
            public string Servername { get; private set; }

            public PortValue(string servername, int port)
            {
                Servername = servername;
                Port = port;
            }

            public override string ToString()
            {
                // Formats as 'server:port', so an entry that was missing prints ':0'.
                return $"{Servername}:{Port}";
            }
        }
    }
}
