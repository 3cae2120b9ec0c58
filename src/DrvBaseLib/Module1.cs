using System;

namespace DrvBaseLib                                                                    // declare name space   
{
    /// <summary>
    /// interval 0 to 3 means hourly, daily, weekly or monthly. This matches the labels and the
    /// reference time arithmetic in the report builder.
    /// </summary>
    public struct odmlogSettings                                                        // declare a structure
    {
        public int interval;                                                          //Current time interval 
        public int version;                                                           //Current datalogger version
        public DateTime referenceTime;                                                //The reference time in the first sequence
        public uint phi;                                                              //Datalogger PHI
        /// <summary>
        /// Holds the uint firmware version cast to int.
        /// </summary>
        public int fwVersion;
    }

    /// <summary>
    /// Value type, so adding it to or copying the error table copies the entry.
    /// </summary>
    public struct errorTableEntry                                                               // declare a structure
    {
        public int interval;
        public int shortHandle;
        public uint PHI;
        public int error;
        public int count;
    }                                                                                           // end of structure definition


}
