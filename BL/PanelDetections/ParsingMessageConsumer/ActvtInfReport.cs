using System.Collections.Generic;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// The grading of a day's activity against the panel's report rules (AlertInfoCls.GetAlertInfo):
    /// the groups of graded rules, the grade parts and the total grade with its severity.
    /// </summary>
    public class ActvtInfReport
    {
        public List<ActvtInfGroup> pRepGrp { get; set; }

        public double AbnormalActivitySensitivity { get; set; }

        public bool bValid { get; set; }

        public string sAlrtInf { get; set; }

        public double dMaxValGrd { get; set; }

        public int iAlrtCount { get; set; }

        public double dAvgGrd { get; set; }

        public int iMaxRulGrd { get; set; }

        public double iCntRulGrd { get; set; }

        public double dTtlGrade { get; set; }

        public string sAlrtSvrt { get; set; }
    }
}
