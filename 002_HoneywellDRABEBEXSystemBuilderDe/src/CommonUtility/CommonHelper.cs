namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

    /// <summary>
    /// Class containing helper method used by the tools.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// Check valid filepath
        /// </summary>
        /// <param name="filePath">The file path including filename and extension</param>
        /// <exception cref="ArgumentException">Throws when file path was incorrect or file is not found</exception>
        public static void CheckFilePath(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                // Making sure file has valid path name.
                if (filePath.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0 || (System.IO.Path.GetFileNameWithoutExtension(filePath).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0))
                {
                    throw new ArgumentException("FilePath " + filePath + " has invalid path name.");
                }

                // Existence is checked only at this moment. The file can still disappear before it
                // is opened.
                if (!File.Exists(filePath))
                {
                    throw new ArgumentException("FilePath " + filePath + " not found");
                }
            }
            else
            {
                throw new ArgumentException("FilePath is empty. Please provide the file path");
            }
        }

        /// <summary>
        /// Method to get power supply selected.
        /// </summary>
        /// <param name="powerSupplySelected">Displayed power supply.</param>
        /// <returns>Power supply that is selected.</returns>
        public static int GetPowerSupplySelected(string powerSupplySelected)
        {
            // Inputs "12", "8", and anything else, including null, all map to 4. Only "6" and "10"
            // get distinct codes. The match is exact, so " 6" or "6.0" fall to the default.
            switch (powerSupplySelected)
            {
                case "6":
                    return 5;

                case "10":
                    return 7;

                case "12":
                    return 4;

                case "8":
                    return 4;

                default:
                    return 4;
            }
        }

        /// <summary>
        /// Method to get calculator type based on string format.
        /// </summary>
        /// <param name="calcType">Calculator type in string format.</param>
        /// <returns>Calculator type in CalculatorType enum format.</returns>
        /// <exception cref="InvalidDataException">Thrown when type cannot be converted to CalculatorType.</exception>
        public static CalculatorType GetCalculatorType(string calcType)
        {
            if (!string.IsNullOrEmpty(calcType))
            {
                // Lower-casing with the invariant culture makes the match case-insensitive and
                // independent of the user's locale. Example: "Voltage Drop" still maps to
                // VoltageDrop. Surrounding spaces are not trimmed, so " battery" throws.
                switch (calcType.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "battery":
                        return CalculatorType.Battery;
                    case "voltage drop":
                        return CalculatorType.VoltageDrop;
                    case "db loss":
                        return CalculatorType.dBLoss;
                    case "estimation":
                        return CalculatorType.Estimation;
                    case "configurator":
                        return CalculatorType.Configurator;
                    case "sbus":
                        return CalculatorType.SBUS;
                    case "vad":
                        return CalculatorType.VAD;
                    default:
                        throw new InvalidDataException($"Not able to convert {calcType} to CalculatorType");
                }
            }
            else
            {
                throw new InvalidDataException($"Not able to convert {calcType} to CalculatorType");
            }
        }

        /// <summary>
        /// Method to get string type based on CalculatorType enum.
        /// </summary>
        /// <param name="calculatorType">Calculator type in CalculatorType enum format.</param>
        /// <returns>Calculator type in string format.</returns>
        public static string GetString(this CalculatorType calculatorType)
        {
            string calculatorTypeStr = string.Empty;

            switch (calculatorType)
            {
                case CalculatorType.Battery:
                    calculatorTypeStr = "battery";
                    break;

                case CalculatorType.VoltageDrop:
                    calculatorTypeStr = "voltage drop";
                    break;

                case CalculatorType.dBLoss:
                    calculatorTypeStr = "db loss";
                    break;

                case CalculatorType.Estimation:
                    calculatorTypeStr = "estimation";
                    break;

                case CalculatorType.Configurator:
                    calculatorTypeStr = "configurator";
                    break;

                case CalculatorType.SBUS:
                    calculatorTypeStr = "sbus";
                    break;

                case CalculatorType.VAD:
                    calculatorTypeStr = "vad";
                    break;
            }

            return calculatorTypeStr;
        }

        /// <summary>
        /// Converts the string representation of a number to its single-precision floating point number equivalent.
        /// </summary>
        /// <param name="value">A string that contains a number to convert.</param>
        /// <returns>A single-precision floating point number equivalent to value,
        /// or positive zero if the operation failed.</returns>
        public static float ToFloat(this string value)
        {
            float parsedValue = 0;
            // The parse uses the current culture, so "1,5" may read as 1.5 or fail depending on
            // the machine's locale. A failed or null input yields 0, the same as a real "0".
            float.TryParse(value, out parsedValue);
            return parsedValue;
        }

        /// <summary>
        /// Converts the string representation of a number to its 32-bit signed integer equivalent.
        /// </summary>
        /// <param name="value">A string that contains a number to convert.</param>
        /// <returns>A 32-bit signed integer equivalent to value,
        /// or zero if the operation failed.</returns>
        public static int ToInt32(this string value)
        {
            int parsedValue = 0;
            // A null input, non-numeric text, or a value outside the Int32 range all yield 0, the
            // same as a real "0". The current culture decides which sign and whitespace forms are
            // accepted.
            int.TryParse(value, out parsedValue);
            return parsedValue;
        }

        /// <summary>
        /// Method to remove special characters from a string.
        /// </summary>
        /// <param name="input">Input sting.</param>
        /// <returns>Processed string.</returns>
        public static string RemoveSpecialChars(string input)
        {
            // Only ASCII letters and digits survive. Accented letters, spaces and punctuation are
            // removed. Example: "A-1 b" becomes "A1b".
            return Regex.Replace(input, "[^0-9a-zA-Z]", string.Empty);
        }

        /// <summary>
        /// Returns a list of specified number of unique serial numbers
        /// which does not exist in the existing serial number list
        /// </summary>
        /// <param name="existingUniqueIDArray">List of existing serial numbers from the system</param>
        /// <param name="uniqueIdCount">Number of the unique serial number</param>
        /// <returns>List of specified number of unique serial numbers</returns>
        public static List<int> GetUniqueSerialNumberList(List<int> existingUniqueIDArray, int uniqueIdCount)
        {
            // Candidates start at 1 and rise by one, so the result is the lowest free numbers in
            // ascending order. Example: existing {1, 2, 4} with count 3 gives 3, 5, 6. A null
            // existing list counts as empty, and a count of zero or less returns an empty list.
            int serialNumber = 0;
            List<int> serialNumbers = new List<int>();

            while (serialNumbers.Count < uniqueIdCount)
            {
                serialNumber++;
                // List.Contains is a linear scan, so cost grows with both the existing list and
                // the count requested. Duplicates in the existing list do no harm.
                if (existingUniqueIDArray == null || !existingUniqueIDArray.Contains(serialNumber))
                {
                    serialNumbers.Add(serialNumber);
                }
            }

            return serialNumbers;
        }
    }
}
