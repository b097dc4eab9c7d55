/*
 * Spreads three eight-hour step totals over the 25 clock hours ending at the hour that contains
 * endTime, then merges the result into the stored hourly records of one panel device.
 * SaveAlertData builds two aligned hour lists. One holds whole-hour keys. The other holds
 * hour-long blocks shifted by endTime's minute, which carry each period's average steps per hour.
 * Each stored hour that is not yet complete is filled from the one or two blocks that overlap it,
 * weighted by the minutes each block covers. All fetched and created rows then go back in a single
 * SaveStepCounts call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.CompilerServices;
using WeR.Infrastructure.Aspects.Logging;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.HourlySteps
{
    using Aspects = WeR.Infrastructure.Aspects.Logging.Aspects;

    public class ResidentHourlyStepRecordHandler : IResidentHourlyStepRecordHandler
    {
        /// <summary>
        /// Slots run from 0 to this value inclusive, so the window holds 25 hour slots.
        /// </summary>
        private const int _timeWindowInHours = 24;
        /// <summary>
        /// Three periods of this length cover the 24-hour window, and slot i belongs to period i /
        /// 8.
        /// </summary>
        private const int _periodHourCount = 8;
        private const int _minutesInHour = 60;

        private IResidentHourlyStepRecordDataAccess _residentHourlyStepRecordDataAccess;

        public ResidentHourlyStepRecordHandler(IResidentHourlyStepRecordDataAccess residentHourlyStepRecordDataAccess)
        {
            _residentHourlyStepRecordDataAccess = residentHourlyStepRecordDataAccess;
        }

        [Aspect(Aspects.ALl)]
        public void SaveAlertData(int panelId, DateTime endTime, int? firstPeriodSteps, int? secondPeriodSteps, int? thirdPeriodSteps, TimeInfo timeInfo, int deviceNumber, int deviceFamily)
        {
            // Zero seconds
            endTime = endTime.AddSeconds(-endTime.Second);

            // Keys are whole hours; for endTime 14:20 they run from 14:00 the day before to 14:00
            // on endTime's day.
            var dic = GetListOfHours(endTime, _timeWindowInHours, true);

            // Block i starts at endTime's minute (14:20 in the same example) and records the whole
            // hour around it in DailyHourStart and DailyHourEnd.
            var extraData = GetListOfHoursWithExtraData(endTime, _timeWindowInHours);
            // Slots 8 and 16 are written twice, and the later call wins, so slot 8 takes the
            // second period's average and slot 16 the third's.
            CalculateStepsPerHourInPeriod(extraData, 0, firstPeriodSteps);
            CalculateStepsPerHourInPeriod(extraData, 1, secondPeriodSteps);
            CalculateStepsPerHourInPeriod(extraData, 2, thirdPeriodSteps);

            var rows = _residentHourlyStepRecordDataAccess.GetResidentHours(panelId, dic.First().Value.DailyHour, dic.Last().Value.DailyHour, deviceNumber, deviceFamily);
            var itemIndex = 0;
            foreach (var item in dic)
            {
                var hasValue = false;
                var row = rows.FirstOrDefault(o => o.DailyHour == item.Value.DailyHour);

                // Rows that already hold a full 60 minutes are kept as they are; only missing or
                // partial hours are computed.
                if (row == null || row.MinutePartOfHour < _minutesInHour)
                {
                    if (row == null)
                    {
                        // A new row starts at 0 minutes with a null count, so the forward part of
                        // the hour adds to nothing.
                        row = IocManager.Instance.Resolve<IResidentHourlyStep>();
                        row.DeviceFamily = deviceFamily;
                        row.DeviceNumber = deviceNumber;
                        row.PanelId = panelId;
                        row.DailyHour = item.Value.DailyHour;
                        row.MinutePartOfHour = 0;
                        row.StepCount = null;
                        row.PanelTime = timeInfo.PanelTime;
                        row.PanelUTCTime = timeInfo.PanelUtcTime;
                        row.ServerTime = timeInfo.ServerTime;
                        row.ServerUTCTime = timeInfo.ServerUtcTime;

                        // Adding the new row to rows lets SaveStepCounts store it together with
                        // the fetched rows.
                        rows.Add(row);
                    }
                    else
                    {
                        hasValue = true;
                    }

                    // Block i spans hours i to i+1 inclusive, so whole hour k matches blocks k-1
                    // and k, while hour 0 matches only block 0.
                    var blocks = extraData
                        .Where(o => o.Value.DailyHourStart <= item.Value.DailyHour && o.Value.DailyHourEnd >= item.Value.DailyHour)
                        .OrderBy(o => o.Key)
                        .ToArray();
                    CalculateStepsPerHour(row, blocks, itemIndex);

                    // Only a fetched row that still covers part of the hour is scaled up to 60
                    // minutes. For example, the last hour with minute 20 gives a count of 33 over
                    // 20 minutes, which becomes round(33*60/20) = 99. Middle hours already reach
                    // 60 minutes and skip this step.
                    if (hasValue && row.MinutePartOfHour > 0 && row.MinutePartOfHour < _minutesInHour)
                    {
                        if (row.StepCount != null)
                        {
                            row.StepCount = ExtrapulateStepsPerHour(row.StepCount.Value, row.MinutePartOfHour);
                            row.MinutePartOfHour = _minutesInHour;
                        }
                    }
                }
                itemIndex++;
            }

            // Fetched rows that were left untouched are passed along as well.
            _residentHourlyStepRecordDataAccess.SaveStepCounts(rows);
        }

        [Aspect(Aspects.ALl)]
        private void CalculateStepsPerHour(IResidentHourlyStep row, KeyValuePair<int, ResidentHourlyStepRecordHandler.DatetimeValue>[] blocks, int itemIndex)
        {
            // Blocks are ordered by key, so first is the earlier block and last the later one.
            var first = blocks.First();
            var last = blocks.Last();

            // The count is set to null if either block lacks a period total, and the row's minutes
            // are left unchanged.
            if (first.Value.Steps == null || last.Value.Steps == null)
            {
                row.StepCount = null;
            }
            else
            {
                if (blocks.Count() == 1)
                {
                    // Only hour 0 gets here: block 0 begins at endTime's minute and covers the
                    // rest of the hour, which is added to any counts the stored row already holds.
                    CalculateStepsAndPartOfHour(row, first.Value.DailyHour.Minute, first.Value.Steps, true);
                }
                else
                {
                    // In the last hour only the minutes up to endTime are known; they come from
                    // the earlier block and replace the row's count.
                    if (itemIndex == _timeWindowInHours)
                    {
                        CalculateStepsAndPartOfHour(row, last.Value.DailyHour.Minute, first.Value.Steps, false);
                    }
                    else
                    {
                        // For middle hours the earlier block covers the first m minutes and the
                        // later block the remaining 60 - m. With m = 20 and rates of 100 and 200,
                        // the result is round(100*20/60) = 33 plus round(200*40/60) = 133, giving
                        // 166 over 60 minutes. The first call overwrites any stored partial value.
                        CalculateStepsAndPartOfHour(row, first.Value.DailyHour.Minute, first.Value.Steps, false);
                        CalculateStepsAndPartOfHour(row, first.Value.DailyHour.Minute, last.Value.Steps, true);
                    }
                }
            }
        }

        [Aspect(Aspects.ALl)]
        private void CalculateStepsAndPartOfHour(IResidentHourlyStep row, int minutes, int? steps, bool isForwardPart)
        {
            if (steps != null)
            {
                var part = PartsOfHour(minutes, isForwardPart);
                var value = CalculateWeightedAverage(steps.Value, part);
                if (isForwardPart)
                {
                    // The forward part adds to the existing count and minutes, while the backward
                    // part replaces them.
                    row.StepCount = row.StepCount.HasValue ? row.StepCount + value : value;
                    row.MinutePartOfHour = row.MinutePartOfHour + part;
                }
                else
                {
                    row.StepCount = value;
                    row.MinutePartOfHour = part;
                }
            }
            else
            {
                row.StepCount = null;
            }
        }

        [Aspect(Aspects.ALl)]
        private SortedList<int, DatetimeValue> GetListOfHours(DateTime endTime, int window, bool removeMinutes)
        {
            var firstTime = endTime.AddHours(-window);
            // Subtracting endTime's minute puts every key on the hour, since seconds were already
            // dropped.
            firstTime = firstTime.AddMinutes(removeMinutes ? -endTime.Minute : 0);
            var result = new SortedList<int, DatetimeValue>();
            for (int i = 0; i <= window; i++)
            {
                result.Add(i, new DatetimeValue()
                {
                    DailyHour = firstTime.AddHours(i),
                    DailyHourEnd = firstTime.AddHours(i + 1),
                    Steps = null,
                    Period = i / _periodHourCount,
                });
            }
            return result;
        }

        [Aspect(Aspects.ALl)]
        private SortedList<int, DatetimeValue> GetListOfHoursWithExtraData(DateTime endTime, int window)
        {
            var firstTime = endTime.AddHours(-window);
            // The earlier line keeps endTime's minute for DailyHour; this copy has that minute
            // removed to give the whole-hour bounds.
            var firstWholeHour = endTime.AddHours(-window);
            firstWholeHour = firstWholeHour.AddMinutes(-endTime.Minute);
            var result = new SortedList<int, DatetimeValue>();
            for (int i = 0; i <= window; i++)
            {
                result.Add(i, new DatetimeValue()
                {
                    DailyHour = firstTime.AddHours(i),
                    DailyHourStart = firstWholeHour.AddHours(i),
                    DailyHourEnd = firstWholeHour.AddHours(i + 1),
                    Steps = null,
                    Period = i / _periodHourCount,
                });
            }
            return result;
        }

        [Aspect(Aspects.ALl)]
        private void CalculateStepsPerHourInPeriod(SortedList<int, DatetimeValue> dic, int period, int? totalSteps)
        {
            int? averageSteps;
            if (totalSteps == null)
            {
                averageSteps = null;
            }
            else
            {
                // Integer division drops the remainder, so a total of 100 gives 12 per hour.
                averageSteps = totalSteps / _periodHourCount;
            }

            // Both ends are inclusive, so each call writes nine slots, for example 0 to 8 for
            // period 0.
            for (int i = _periodHourCount * (period + 1), j = _periodHourCount * period; j <= i; j++)
            {
                dic[j].Steps = averageSteps;
            }
        }

        /// <summary>
        /// One hour slot, holding its start time, its hour bounds, its period index and the average
        /// steps per hour taken from its period.
        /// </summary>
        public class DatetimeValue
        {
            [Aspect(Aspects.ALl)]
            public int Period { get; set; }

            [Aspect(Aspects.ALl)]
            public DateTime DailyHour { get; set; }

            [Aspect(Aspects.ALl)]
            public DateTime DailyHourStart { get; set; }

            [Aspect(Aspects.ALl)]
            public DateTime DailyHourEnd { get; set; }

            [Aspect(Aspects.ALl)]
            public int? Steps { get; set; }
        }

        [Aspect(Aspects.ALl)]
        private int? CalculateWeightedAverage(decimal steps, decimal part)
        {
            // Prorates an hourly rate to part minutes. decimal.Round to zero digits rounds halves
            // to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return (int)decimal.Round(steps * part / _minutesInHour, 0);
        }

        [Aspect(Aspects.ALl)]
        private int? ExtrapulateStepsPerHour(decimal steps, decimal part)
        {
            // Reverses the prorating. SaveAlertData calls this only with part between 1 and 59, so
            // the division is never by zero.
            return (int)decimal.Round(steps * _minutesInHour / part, 0);
        }

        [Aspect(Aspects.ALl)]
        private int PartsOfHour(int minutes, bool isForwardPart)
        {
            // The forward part is the rest of the hour after the given minute, and the backward
            // part is the minutes before it.
            if (isForwardPart)
                return _minutesInHour - minutes;
            return minutes;
        }
    }
}
