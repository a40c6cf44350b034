namespace Satellites
{
    public class Satellites
    {
        // Same order as PrefabsSatellites.PoolSatellitesData.
        public enum eType
        {
            Type1
        }
    }
}
