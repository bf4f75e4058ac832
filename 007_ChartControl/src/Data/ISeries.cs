/*
 * Read-only contract for one data series: paired range and domain arrays, optional descriptions
 * and display flags, and their extremes.
 */
using System;

namespace ChartControl.Data
{
    public interface ISeries
    {
        Double[] DomainDatas { get; }

        Double[] RangeDatas { get; }

        String[] Descriptions { get; }

        Boolean[] Displayed { get; }

        Double GetDomainMax();

        Double GetDomainMin();

        Double GetRangeMax();

        Double GetRangeMin();
    }
}
