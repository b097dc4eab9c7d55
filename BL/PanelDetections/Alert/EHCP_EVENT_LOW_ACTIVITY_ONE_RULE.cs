/*
 * Holds a one-rule low-activity alert (activity type, group id, and expected versus actual
 * detection counts) and renders these fields with the inherited deviceNumber as a single HTML
 * table row.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_LOW_ACTIVITY_ONE_RULE : EHCP_EVENT_MESSAGE, IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE
    {
        ActivityType _activityType;
        public ActivityType activityType { get => _activityType; set => _activityType = value; }
        int _groupId;
        public int groupId { get => _groupId; set => _groupId = value; }
        /// <summary>
        /// The code does not compare the expected and actual counts; both are stored and shown as
        /// given.
        /// </summary>
        int _numberOfExpectedDetections;
        public int numberOfExpectedDetections { get => _numberOfExpectedDetections; set => _numberOfExpectedDetections = value; }
        int _actualNumberOfDetections;
        public int actualNumberOfDetections { get => _actualNumberOfDetections; set => _actualNumberOfDetections = value; }
        public override string ToString()
        {
            // The verbatim interpolated string keeps its line breaks and indentation in the
            // output, and yields only a tr element, which is valid HTML only inside an enclosing
            // table.
            return $@"
                <tr>
                    <td style='font-weight:bold'>activityType:</td>
                    <td>{activityType}</td>
                    <td style='font-weight:bold'>groupId:</td>
                    <td>{groupId}</td>
                    <td style='font-weight:bold'>numberOfExpectedDetections:</td>
                    <td>{numberOfExpectedDetections}</td>
                    <td style='font-weight:bold'>actualNumberOfDetections:</td>
                    <td>{actualNumberOfDetections}</td>
                    <td style='font-weight:bold'>deviceNumber:</td>
                    <td>{deviceNumber}</td>
                </tr>
            ";
        }
    }
}
