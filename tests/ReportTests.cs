/*
 * Checks that a report line stays pending until the next line or print() flushes it, and that the
 * CSV gets one row per line.
 */
using System;
using DrvBaseLib;
using Xunit;

public class ReportTests
{
    [Fact]
    public void EachNewLineFlushesThePendingOneIntoReportAndCsv()
    {
        cODMLog_ReportBuilder report = new cODMLog_ReportBuilder();
        report.setHeaderVars(new DateTime(2026, 1, 1), 1, 0, 0x1A2B, 7);
        report.setReportLine("|    0| 21 |");
        report.setReportLine("|    1| 22 |");
        // Only the first line is in m_report here; the second is still pending.
        Assert.EndsWith("+\r\n|    0| 21 |\r\n", report.m_report);
        Assert.EndsWith("|    0| 21 |\r\n|    1| 22 |\r\n", report.print());
        Assert.Equal(2, report.m_lastSequence);
        Assert.Equal("", report.m_line);
        // Expected CSV timestamps step one hour per line from the header date.
        Assert.EndsWith("2026-01-01 00:00:00;0;0;21\r\n2026-01-01 01:00:00;1;1;22\r\n", report.getCsvString());
    }
}
