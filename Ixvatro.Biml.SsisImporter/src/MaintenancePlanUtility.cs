/*
 * Reads maintenance-plan task settings out of SSIS object-data XML and converts SSIS encodings
 * into Biml values. The two selection methods append each selected name they find to a collection
 * the caller supplies. They then map an SSIS selection enum onto the Biml enum member with the
 * same name, and return the Biml default when that read or mapping throws. ProcessSafeArray splits
 * a length-prefixed comma string into its values, and GetTimeUnit maps numeric unit ids onto
 * TimeUnit.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class MaintenancePlanUtility
    {
        public static Ixvatro.Languages.Biml.Task.MaintenancePlanDatabaseSelectionMode ProcessDatabaseSelections(XElement sqlTaskData, ICollection<string> databases)
        {
            // Only direct children are scanned, and they are matched by local name alone, so the
            // element's namespace does not matter. The attribute is read with the XName
            // "{namespace}local" form, so its namespace must match exactly. Names are appended and
            // the collection is never cleared, so the caller's existing entries stay and
            // duplicates are added again.
            foreach (XElement selectedDatabase in sqlTaskData.Elements())
            {
                if (selectedDatabase.Name.LocalName == "SelectedDatabases")
                {
                    databases.Add(Utility.GetAttributeValue<string>(selectedDatabase, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}DatabaseName"));
                }
            }

            MaintenancePlanDatabaseSelectionMode selectionMode = default(MaintenancePlanDatabaseSelectionMode);
            try
            {
                SsisMaintenancePlanDatabaseSelectionType ssisSelectionMode = Utility.GetAttributeValue<SsisMaintenancePlanDatabaseSelectionType>(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}DatabaseSelectionType");
                // The conversion goes through the member name: ToString on the SSIS value, then
                // Enum.Parse on the Biml type, which matches case-sensitively. The two enums must
                // share member names for the mapping to succeed; any exception is swallowed and
                // the default is returned.
                selectionMode = (MaintenancePlanDatabaseSelectionMode)Enum.Parse(typeof(MaintenancePlanDatabaseSelectionMode), ssisSelectionMode.ToString());
            }
            catch (Exception)
            {
            }
            return selectionMode;
        }

        public static Ixvatro.Languages.Biml.Task.MaintenancePlanObjectSelectionMode ProcessObjectSelections(XElement sqlTaskData, ICollection<string> objects)
        {
            foreach (XElement table in sqlTaskData.Elements())
            {
                if (table.Name.LocalName == "SelectedTables")
                {
                    objects.Add(Utility.GetAttributeValue<string>(table, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}TableName"));
                }
            }

            MaintenancePlanObjectSelectionMode selectionMode = default(MaintenancePlanObjectSelectionMode);
            try
            {
                // Unlike the database read, this one supplies Invalid as a default value.
                // Converting Invalid succeeds only if the Biml enum has a member of that name;
                // otherwise the catch leaves the default.
                SsisMaintenancePlanObjectSelectionType ssisSelectionMode = Utility.GetAttributeValue<SsisMaintenancePlanObjectSelectionType>(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ObjectType", SsisMaintenancePlanObjectSelectionType.Invalid);
                selectionMode = (MaintenancePlanObjectSelectionMode)Enum.Parse(typeof(MaintenancePlanObjectSelectionMode), ssisSelectionMode.ToString());
            }
            catch (Exception)
            {
            }
            return selectionMode;
        }

        /// <summary>
        /// Parses a string of the form "first,len,value,len,value..." into its values, skipping the
        /// first token unread. Example: "2,3,abc,2,de" drops "2", reads length 3 and takes "abc",
        /// drops the separating comma, reads length 2 and takes "de", and returns ["abc", "de"].
        /// Values may themselves contain commas because they are cut by length, not split.
        /// </summary>
        public static IEnumerable<string> ProcessSafeArray(string input)
        {
            IList<string> returnValue = new List<string>();

            if (input != null)
            {
                int commaLocation = input.IndexOf(',');

                // Remove the first token if it exists
                if (commaLocation > -1)
                {
                    input = input.Substring(commaLocation + 1);
                    bool lastTokenWasValid = true;

                    // Parsing stops quietly at the first length that is not a number, has no
                    // following comma, or is longer than the remaining text, and returns the
                    // values read so far. Null input, or input with no comma, gives an empty list.
                    while (!String.IsNullOrEmpty(input) && lastTokenWasValid)
                    {
                        lastTokenWasValid = false;
                        commaLocation = input.IndexOf(',');

                        int stringValueLength;
                        // Get the length of the next string
                        if (commaLocation > -1 && int.TryParse(input.Substring(0, commaLocation), out stringValueLength))
                        {
                            input = input.Substring(commaLocation + 1);

                            // Get the next string and remove it from the source string
                            if (stringValueLength <= input.Length)
                            {
                                returnValue.Add(input.Substring(0, stringValueLength));
                                input = input.Substring(stringValueLength);
                                if (input.StartsWith(",", StringComparison.OrdinalIgnoreCase))
                                {
                                    input = input.Substring(1);
                                }

                                lastTokenWasValid = true;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Ids not listed in the switch, such as 4 or any negative value, throw
        /// ArgumentOutOfRangeException naming the id instead of falling back to a default unit.
        /// </summary>
        public static Ixvatro.Languages.Biml.Task.TimeUnit GetTimeUnit(int timeUnitId)
        {
            switch (timeUnitId)
            {
                case 5:
                    {
                        return TimeUnit.Hour;
                    }
                case 0:
                    {
                        return TimeUnit.Day;
                    }
                case 1:
                    {
                        return TimeUnit.Week;
                    }
                case 2:
                    {
                        return TimeUnit.Month;
                    }
                case 3:
                    {
                        return TimeUnit.Year;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("timeUnitId", "Unsupported timeUnitId of " + timeUnitId);
                    }
            }
        }
    }
}
