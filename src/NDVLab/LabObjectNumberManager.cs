/*
 * Hands out numbered labels per name: each call bumps that name's counter, so "R" gives R1 then
 * R2, while another name starts again at 1.
 */
using System.Collections.Generic;

namespace NDVLab
{
    /// <summary>
    /// 器件编号：每个编号名各自计数，如 R1、R2
    /// </summary>
    public static class LabObjectNumberManager
    {
        private static readonly Dictionary<string, int> numbers = new Dictionary<string, int>();

        public static string CalcualteNumber(string numberName)
        {
            int number;
            // A name not seen before leaves number at 0, so its first label ends in 1.
            numbers.TryGetValue(numberName, out number);
            numbers[numberName] = ++number;
            return numberName + number;
        }
    }
}
