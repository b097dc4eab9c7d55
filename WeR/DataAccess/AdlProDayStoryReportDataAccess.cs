/*
 * Finds the panel (CpId) of a patient in PatientTbl by the patient's id, converting the scalar
 * with Convert.ToInt32.
 */
using System;
using WeR.Infrastructure.Interfaces.Reports.ADLProDayStory;

namespace WeR.DataAccess
{
    public class AdlProDayStoryReportDataAccess : DataAccessBase, IAdlProDayStoryReportDataAccess
    {
        /// <returns>0 when no panel has the patient</returns>
        public int GetPanelIdByPatientId(int patientId)
        {
            var value = ExecuteScalar("SELECT CpId FROM PatientTbl WHERE PatientId = @patientId", ("@patientId", patientId));
            return value == null ? 0 : Convert.ToInt32(value);
        }
    }
}
