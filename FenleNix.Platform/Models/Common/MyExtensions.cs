/*
 * Formats a signed byte count as a short size string in binary units of 1024.
 */
using System;

namespace FenleNix.Platform.Models.Common
{
    public static class MyExtensions
    {
        public enum SizeUnits
        {
            Byte, KB, MB, GB, TB, PB, EB, ZB, YB
        }
  
        public static string ToSize(this Int64 i)
        {
            // Units are chosen by magnitude, so a negative size gets the same unit and a minus
            // sign. Negating long.MinValue overflows back to itself, so that value falls through
            // to the byte case.
            Int64 absolute_i = (i < 0 ? -i : i);
            string suffix;
            double d;
            if (absolute_i >= 0x1000000000000000) // Exabyte
            {
                suffix = "EB";
                // Each branch shifts 10 bits less than its unit, and the final divide by 1024
                // keeps a fraction.
                d = i >> 50;
            }
            else if (absolute_i >= 0x4000000000000) // Petabyte
            {
                suffix = "PB";
                d = i >> 40;
            }
            else if (absolute_i >= 0x10000000000) // Terabyte
            {
                suffix = "TB";
                d = i >> 30;
            }
            else if (absolute_i >= 0x40000000) // Gigabyte
            {
                suffix = "GB";
                d = i >> 20;
            }
            else if (absolute_i >= 0x100000) // Megabyte
            {
                suffix = "MB";
                // For example, 1,572,864 >> 10 gives 1536, and 1536 / 1024 gives 1.5 MB.
                d = i >> 10;
            }
            else if (absolute_i >= 0x400) // Kilobyte
            {
                suffix = "KB";
                d = i;
            }
            else
            {
                // Values below 1024 print whole, and the B is copied literally, as in 512 B.
                return i.ToString("0 B"); // Byte
            }
            d /= 1024;
            // The 0.## format keeps up to two decimals and drops trailing zeros, so the results
            // read like 1.5 MB or 2 GB.
            return d.ToString("0.## ") + suffix;
        }
    }
}
