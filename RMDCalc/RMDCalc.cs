using System;
using System.Collections;
using Library;

namespace RMDCalc
{
    /// <summary>
    /// The required minimum distribution for one year, under the rules and life-expectancy tables
    /// in force for the distribution years 2002 to 2021.
    /// </summary>
    public class RMDCalc : Library.BaseCalc {
        private const string TableUniform = "Uniform Lifetime";
        private const string TableJoint = "Joint Life and Last Survivor Expectancy";
        private const string TableSingle = "Single Life Expectancy";

        public RMDCalc()
        {
            AssemblyInfo ai = new AssemblyInfo();
            VNum = ai.Version.ToString();
            Comment = ai.Description;
            RPath = ai.RPath;
            VNum = "1";  // Calculator-specific Version
        }

        public override void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Request)
        {
            DateTime ClientDOB = DataPerson.GetDateTime("ClientDOB");
            int CalcYear = DataIn.GetInt32("CalcYear");

            DataOut.Reset();
            DataOut["Version"] = VNum;
            DataOut["ClientAgeRMD"] = CalcYear - ClientDOB.Year;
            DataOut["SpouseAgeRMD"] = 0;
            DataOut["ClientAgeRBD"] = 0;
            DataOut["Years"] = 0;
            DataOut["Date70"] = DateTime.MinValue;
            DataOut["RuleRBD"] = DateTime.MinValue;
            DataOut["SpecialRule"] = false;
            DataOut["SpecialYear"] = string.Empty;

            // The first year with a distribution, and the table and factor for CalcYear
            int FirstYear;
            string Table;
            decimal Factor;
            switch (DataIn.GetInt32("CalcMode"))
            {
                case 1: // Surviving spouse, not taking ownership
                {
                    DateTime OriginalDOB = DataIn.GetDateTime("OriginalDOB");
                    DateTime DateRBD = new DateTime(DataIn.GetDateTime("OriginalDOD").Year + 1, 12, 31);
                    // The spouse may wait until the original planholder would have reached 70 1/2.
                    DateTime RuleRBD = new DateTime(OriginalDOB.AddYears(70).AddMonths(6).Year, 12, 31);
                    bool SpecialRule = RuleRBD > DateRBD;
                    DataOut["DateRBD"] = DateRBD;
                    DataOut["RuleRBD"] = RuleRBD;
                    DataOut["SpecialRule"] = SpecialRule;
                    DataOut["ClientAgeRBD"] = DateRBD.Year - ClientDOB.Year;
                    FirstYear = SpecialRule ? RuleRBD.Year : DateRBD.Year;
                    Table = TableSingle;
                    Factor = Lookup("single-life.tsv", CalcYear - ClientDOB.Year);
                    break;
                }
                case 2: // Non-spouse beneficiary
                {
                    DateTime DateRBD = new DateTime(DataIn.GetDateTime("OriginalDOD").Year + 1, 12, 31);
                    int ClientAgeRBD = DateRBD.Year - ClientDOB.Year;
                    int Years = CalcYear - DateRBD.Year;
                    DataOut["DateRBD"] = DateRBD;
                    DataOut["ClientAgeRBD"] = ClientAgeRBD;
                    DataOut["Years"] = Years;
                    FirstYear = DateRBD.Year;
                    Table = TableSingle;
                    // The first year's factor, less one for each year since; at least 1 (the whole balance).
                    Factor = Math.Max(1.0m, Lookup("single-life.tsv", ClientAgeRBD) - Years);
                    break;
                }
                default: // Original planholder, or a surviving spouse taking ownership
                {
                    DateTime Date70 = ClientDOB.AddYears(70).AddMonths(6);
                    DataOut["Date70"] = Date70;
                    DataOut["DateRBD"] = new DateTime(Date70.Year + 1, 4, 1);
                    // The first distribution, for the 70 1/2 year, may wait until April 1 of the next year.
                    if (CalcYear == Date70.Year)
                    {
                        DataOut["SpecialRule"] = true;
                        DataOut["SpecialYear"] = (Date70.Year + 1).ToString();
                    }
                    FirstYear = Date70.Year;
                    int ClientAge = CalcYear - ClientDOB.Year;
                    if (DataIn.GetBoolean("UseSpouse"))
                    {
                        int SpouseAge = CalcYear - DataIn.GetDateTime("SpouseDOB").Year;
                        DataOut["SpouseAgeRMD"] = SpouseAge;
                        Table = TableJoint;
                        int Older = Math.Min(ClientAge, 115);
                        Factor = Lookup("joint-life.tsv", Older + "\t" + Math.Max(20, Math.Min(SpouseAge, Older - 10)));
                    }
                    else
                    {
                        Table = TableUniform;
                        Factor = Lookup("uniform-lifetime.tsv", ClientAge);
                    }
                    break;
                }
            }

            DataOut["RMDTable"] = Table;
            if (CalcYear < FirstYear)
            {
                // No distribution yet: the report prints N/A for the factor.
                Factor = 0.0m;
            }
            DataOut["RMDFactor"] = Factor;
            DataOut["RMD"] = (Factor == 0.0m) ? 0.0m : Math.Round(DataIn.GetDecimal("AccountValue") / Factor, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The factor for an age, from a table of RMDCalc.NETRes; an age past the table's last
        /// row takes its last row, and one before its first row its first row.
        /// </summary>
        private decimal Lookup(string table, int age)
        {
            Hashtable rows = Load(table);
            int first = int.MaxValue, last = int.MinValue;
            foreach (string key in rows.Keys)
            {
                first = Math.Min(first, int.Parse(key));
                last = Math.Max(last, int.Parse(key));
            }
            return (decimal)rows[Math.Max(first, Math.Min(age, last)).ToString()];
        }

        private decimal Lookup(string table, string ages)
        {
            return (decimal)Load(table)[ages];
        }

        /// <summary>Reads a table: its factor (the last column) by the ages before it.</summary>
        private Hashtable Load(string table)
        {
            ResLoad loader = new ResLoad();
            Hashtable rows = new Hashtable();
            foreach (string line in loader.LoadString(RPath + "RMDCalc.NETRes|" + table).Split('\n'))
            {
                int tab = line.LastIndexOf('\t');
                if (tab > 0)
                {
                    rows[line.Substring(0, tab)] = decimal.Parse(line.Substring(tab + 1), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return rows;
        }
    }
}
