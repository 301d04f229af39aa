namespace Miveno.Ads
{
    //Defines the ad network and the ids used to create an ad
    public class AdDef
    {
        public AdNetworks NetworkType;
        /// <summary>
        /// The meaning of each id depends on the network. Nend needs both AdId1 and AdId2 to be
        /// non-empty.
        /// </summary>
        public string AdId1 = string.Empty;
        public string AdId2 = string.Empty;
        public string AdId3 = string.Empty;
    }
}
