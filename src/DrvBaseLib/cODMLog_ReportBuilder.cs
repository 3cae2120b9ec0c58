using System;
using System.Collections.Generic;
using System.Linq;

namespace DrvBaseLib
{
    internal partial class cODMLog_ReportBuilder
    {
        public string m_report;													// the report		
        public string m_line;														// report line buffer		for primary  counter srring	
        public string m_lineAddon;													// report line buffer		for Addon counter string
        public string m_lineCounter;												// report line buffer		for Addon counter string

        public string m_csvStr;														// csv string
        public string m_csvStrCounter;												// csv string for XA30 WakeupSrc counter
        public string m_csvStrAddon;                                                // csv string for addon struct

        public int m_lastSequence;													// keeps track of last sequence is index
        public List<errorTableEntry> m_errorTable;                                  // holds error table entres

        public odmlogSettings m_settings;											// settings structure

        public int m_errorCount;													// error counter

        /// <summary>
        /// Delegates with argument 1, while setReportLine and setTimeChangEvent flush with 0.
        /// </summary>
        public string print()														// calls with default arg
        {
            string str = print(1);
            return str;
        }

        /// <summary>
        /// Flushes the pending line: m_line becomes one CRLF-ended row of m_report and one CSV
        /// record of m_csvStr, m_lastSequence moves to the next interval and m_line is emptied. A
        /// line of 0 or 1 characters counts as nothing pending. withCounter 1 also flushes the
        /// counter and addon lines (m_lineCounter, m_lineAddon) the same way, into m_report and
        /// m_csvStrCounter / m_csvStrAddon. Returns the whole report.
        /// CSV: fields separated by ';', records end in CRLF. A record is the interval start
        /// (yyyy-MM-dd HH:mm:ss), its sequence index and the trimmed cells of the row ('|'
        /// separated). The first record of an empty CSV string is preceded by a settings record:
        /// "PHI", phi, "FW", 0x + 8 hex digits, "Version", version, "Interval", interval.
        /// </summary>
        public string print(int withCounter)
        {
            string CR = "\r\n";
            int sequence = m_lastSequence;
            string time = intervalStart(sequence).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            if (m_line != null && m_line.Length > 1)
            {
                m_report = m_report + m_line + CR;
                if (String.IsNullOrEmpty(m_csvStr))
                {
                    m_csvStr = "PHI;" + m_settings.phi + ";FW;0x" + String.Format("{0:X8}", (uint)m_settings.fwVersion) + ";Version;" + m_settings.version + ";Interval;" + m_settings.interval + CR;
                }
                m_csvStr = m_csvStr + csvRecord(time, sequence, m_line);
                m_lastSequence = sequence + 1;
                m_line = "";
            }
            if (withCounter != 0)
            {
                if (m_lineCounter != null && m_lineCounter.Length > 1)
                {
                    m_report = m_report + m_lineCounter + CR;
                    m_csvStrCounter = m_csvStrCounter + csvRecord(time, sequence, m_lineCounter);
                    m_lineCounter = "";
                }
                if (m_lineAddon != null && m_lineAddon.Length > 1)
                {
                    m_report = m_report + m_lineAddon + CR;
                    m_csvStrAddon = m_csvStrAddon + csvRecord(time, sequence, m_lineAddon);
                    m_lineAddon = "";
                }
            }
            return m_report;
        }

        /// <summary>
        /// Start of interval sequence after the reference time: hours, days, weeks or months for
        /// interval 0 to 3 (the inverse of setTimeChangEvent); any other interval gives the
        /// reference time itself.
        /// </summary>
        private DateTime intervalStart(int sequence)
        {
            switch (m_settings.interval)
            {
                case 0: return m_settings.referenceTime.AddHours(sequence);
                case 1: return m_settings.referenceTime.AddDays(sequence);
                case 2: return m_settings.referenceTime.AddDays(sequence * 7);
                case 3: return m_settings.referenceTime.AddMonths(sequence);
                default: return m_settings.referenceTime;
            }
        }

        private static string csvRecord(string time, int sequence, string line)
        {
            string record = time + ";" + sequence;
            string[] cells = line.Split('|');
            for (int i = 0; i < cells.Length; i++)
            {
                // The empty pieces before the first and after the last '|' are not cells.
                if ((i == 0 || i == cells.Length - 1) && cells[i].Trim().Length == 0)
                    continue;
                record = record + ";" + cells[i].Trim();
            }
            return record + "\r\n";
        }

        /// <summary>
        /// interval must be 0 to 3. It indexes text[interval] and text[interval + 4], so any other
        /// value throws IndexOutOfRangeException after the settings are already stored.
        /// </summary>
        public void setHeaderVars(DateTime referenceTime,							// set some additional information to be transfered to CSV export		
            byte version,																	// ODMLOG data structure version
            byte interval,																	// interval													
            uint fwVersion,																	// FW version										
            uint phi)                                                                       // PHI
        {
            m_settings.referenceTime = referenceTime;									// save settings	
            m_settings.version = version;												// save settings	
            m_settings.interval = interval;												// save settings	
            // In the default unchecked context, firmware versions above 0x7FFFFFFF are stored as
            // negative ints. The header row below still prints the uint value.
            m_settings.fwVersion = (int)fwVersion;										// save settings	
            m_settings.phi = phi;                                                       // save settings	
            // Entries 0-3 are 7 characters for the title. Entries 4-7 are 5 characters to fill the
            // first 5-wide column of the column header rows.
            String[] text = new String[8];												// help defines		
            text[0] = " Hourly";
            text[1] = "  Daily";
            text[2] = " Weekly";
            text[3] = "Monthly";
            text[4] = "Hour ";
            text[5] = "Day  ";
            text[6] = "Week ";
            text[7] = "Month";
            string str = "";															// initialize report									
            string CR = "\r\n";
            str = str + "+-----------------------------------------------------------------------------------------------------------------+" + CR;
            // X8 pads the firmware to 8 hex digits, so 0x1A2B prints as 0x00001A2B. PHI is
            // right-aligned in 10 places, enough for any uint. The date follows the current
            // culture format, so the row length can vary.
            str = str + "| " + text[interval] + " report starting " + referenceTime.ToString() + "                                    FW: 0x" + String.Format("{0,8:X8}", fwVersion) + "   " + String.Format("PHI: {0,10:D} |", phi) + CR;
            str = str + "+-----------------------------------------------------------------------------------------------------------------+" + CR;
            str = str + "|" + text[(interval + 4)] + "| Temp.|Bat Volt |RiMax| uAh  |ppm |        G a u g e s        |           C o u n t e r s           |Errors|" + CR;
            str = str + "|     |MinMax|Min / Max|  Ohm|      |kHz |I_stby|I_leak |V_cap|RiMean|Entry|PBshrt|PBlong|XA30 |Actor|Abort|total |" + CR;
            str = str + "+-----+------+---------+-----+------+----+------+-------+-----+------+-----+------+------+-----+-----+-----+------+" + CR;
            // setHeader replaces m_report, so this starts a new report.
            this.setHeader(str);													// set header	
        }

        /// <summary>
        /// Flushes a pending line, then replaces m_report, so whatever the report held is dropped
        /// and only this header remains.
        /// </summary>
        public void setHeader(string str)											// set header line
        {
            // m_line must not be null, which clear() ensures. A line of 0 or 1 characters counts
            // as nothing to flush.
            if (m_line.Length > 1)													// if prior line is longer than 1 char
                this.print();														// print the line with counter	
            m_report = str;															// add header	
        }

        public void setReportLine(string str)										// set line and start counter
        {
            if (m_line.Length > 1)													// is line longer than 1 char
                this.print(0);														// copy prior line to report
            m_line = str;															// add new line		
        }

        /// <summary>
        /// Flushing first puts the event row after the line it interrupted. The reference time is
        /// moved back so that sequence m_lastSequence falls on newTime.
        /// </summary>
        public void setTimeChangEvent(DateTime oldTime,							// log this event																						
            DateTime newTime)
        {
            if (m_line.Length > 1)													// is line longer than 1 char
                this.print(0);														// copy prior line to report	
            if (m_settings.interval == 0)											// if hourly																							
            {
                // m_lastSequence 5 and newTime 12:00 give a reference of 07:00. With
                // m_lastSequence 0 the reference becomes newTime.
                DateTime referenceTime = newTime.AddHours(-m_lastSequence);			// subtract last sequence intervals from reference
                m_settings.referenceTime = referenceTime;
            }
            if (m_settings.interval == 1)											// if daily																							
            {
                DateTime referenceTime = newTime.AddDays(-m_lastSequence);			// subtract last sequence intervals from reference
                m_settings.referenceTime = referenceTime;
            }
            if (m_settings.interval == 2)											// if weekly																							
            {
                // A week is 7 days, so sequence 3 moves the reference 21 days back.
                DateTime referenceTime = newTime.AddDays(-m_lastSequence * 7);		// subtract last sequence intervals from reference
                m_settings.referenceTime = referenceTime;
            }
            if (m_settings.interval == 3)											// if monthly																							
            {
                // AddMonths clamps to the month end, so 31 March minus one month is 28 or 29
                // February.
                DateTime referenceTime = newTime.AddMonths(-m_lastSequence);		// subtract last sequence intervals from reference
                m_settings.referenceTime = referenceTime;
            }
            // An interval outside 0 to 3 leaves the reference time unchanged, but the event row is
            // still written.
            this.m_report += "| ---> Time was changed from " + oldTime.ToString() + " to " + newTime.ToString() + "                                           |\r\n";
        }



        public void setErrorCount(int ec)											// sets error counter
        {
            m_errorCount = ec;														// set error counter											
        }

        /// <summary>
        /// The copy keeps later changes to the caller's list out of the table, and the struct
        /// entries are copied by value. A null list throws ArgumentNullException.
        /// </summary>
        public void setErrorTable(List<errorTableEntry> list)					// sets whole table
        {
            this.m_errorTable = new List<errorTableEntry>(list);						// copy the list			
        }

        public void addErrorTableEntry(errorTableEntry e)						// adds error entry to list
        {
            this.m_errorTable.Add(e);											// add to end											
        }

        public string getCsvString()												// gets the csv string
        {
            string csvStr = this.m_csvStr;										// take the string
            return csvStr;														// return	
        }

        /// <summary>
        /// Settings and the CSV strings are not reset here. m_errorTable must already exist.
        /// </summary>
        public void clear()															// clears
        {
            m_report = "";
            m_line = "";														// clear line str												
            m_lineAddon = "";													// clear line str												
            m_lineCounter = "";													// clear line str												

            m_errorTable.Clear();												// clear error table
            m_errorCount = 0;													// clear error counter
            m_lastSequence = 0;													// sequence index
        }

        public cODMLog_ReportBuilder()												// ctor                    
        {
            // Must come before clear(), which calls m_errorTable.Clear() and would throw
            // NullReferenceException on a null table.
            m_errorTable = new List<errorTableEntry>();							// create new table		
            clear();															// clear
            // m_csvStr is set only here, since clear() leaves it as it is.
            m_csvStr = "";
        }
    }
}
