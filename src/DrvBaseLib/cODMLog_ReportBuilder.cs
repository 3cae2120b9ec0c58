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
