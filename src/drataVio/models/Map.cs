using System;
using System.Collections.Generic;
using System.Linq;

namespace drataVio.models
{
    /// <summary>
    /// The player's transports by ware type and the sectors of the outposts.
    /// </summary>
    public class Map
    {
        public Dictionary<string, Transport> transports;
        public List<TransportSector> sectors;

        public TransportSector TransportSectorOrDefault(int outpostID)
        {
            return sectors.FirstOrDefault(s => s.outpostID == outpostID);
        }

        public bool IsOutpostAssigned(string type)
        {
            return transports.ContainsKey(type);
        }

        /// <summary>
        /// The lowest outpost id that no transport uses.
        /// </summary>
        public int GetNextOutpostID()
        {
            return Models.con.outposts.Keys.Where(id => transports.Values.All(t => t.outpostID != id)).Min();
        }

        /// <summary>
        /// One ware's transport between its outpost and the town; status is one of "loading",
        /// "active" (to the district), "blocked", "unloading" and "return" (to the outpost).
        /// </summary>
        public class Transport
        {
            public int outpostID;
            public string status;
            public int amount;
            public DateTime? dtEnd;
            public DateTime? dtBlocked;
            public List<string> policeIncidents = new List<string>();
            public bool robbery;

            public bool IsLoading()
            {
                return status == "loading";
            }

            public bool IsUnloading()
            {
                return status == "unloading";
            }

            public bool IsActive()
            {
                return status == "active";
            }

            public bool IsReturn()
            {
                return status == "return";
            }

            public bool IsMoving()
            {
                return IsActive() || IsReturn();
            }

            public bool IsBlocked()
            {
                return status == "blocked";
            }

            public bool HasPoliceIncident(string name)
            {
                return policeIncidents.Contains(name);
            }

            public void ClearPoliceIncident(string name)
            {
                policeIncidents.Remove(name);
            }

            public bool IsOutpostBeingRobbed()
            {
                return robbery;
            }
        }

        /// <summary>
        /// The road of an outpost, and who blocks it.
        /// </summary>
        public class TransportSector
        {
            public int outpostID;
            public string name;
            public string blockedBy;
        }
    }
}
