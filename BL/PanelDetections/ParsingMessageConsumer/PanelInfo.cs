/*
 * Holds a panel's numeric id and a three-part version number, all set once by the constructor and
 * then only read back through the getters.
 */
namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class PanelInfo
    {
        private int cpId;
        private int majorVersion;
        private int minorVersion;
        private int microVersion;

        public PanelInfo(int id,  int major, int minor, int micro)
        {
            this.cpId = id;
            this.majorVersion = major;
            this.minorVersion = minor;
            this.microVersion = micro;
        }

        public int getId()
        {
            return cpId;
        }

        /// <summary>
        /// The return type is int? but the backing field is a plain int, so this getter and the two
        /// below never return null.
        /// </summary>
        public int? getMajor()
        {
            return majorVersion;
        }

        public int? getMinor()
        {
            return minorVersion;
        }

        public int? getMicro()
        {
            return microVersion;
        }
    }
}
