using System.Collections.Generic;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// The graded rules of one rule group.
    /// </summary>
    public class ActvtInfGroup
    {
        public List<ActvtAlrtInf> pInfGroup { get; set; }

        public bool bValid { get; set; }

        public bool bUnExpctdNoData { get; set; }
    }
}
