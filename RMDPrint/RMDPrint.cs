/*
 * Fills an RTF proposal template for a required-minimum-distribution report and draws it onto a
 * shared Canvas, appending its pages after any pages already there. DoPrint does the whole job in
 * order: it extracts the template and optional images from a resource file into temp files, and
 * registers substitution tokens from the person, input, output and option packets. It then runs
 * the template's conditional and substitution passes, renders, and stamps a footer on each
 * non-cover page. The private helpers build locale and address strings, skip blank values, and
 * extract images without throwing. The temp files gathered along the way are deleted at the end.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using Library;

namespace RMDPrint 
{
    /// <summary>
    /// Printer plugin derived from BasePrint; the page fields below are recomputed on every DoPrint
    /// call and only describe the most recent run.
    /// </summary>
    public class RMDPrint : Library.BasePrint {
        // Outputs 
        private string PropDate;
        private string PropVersion;
        /// <summary>
        /// First canvas page this run writes, one past the canvas page count on entry.
        /// </summary>
        private int PageFrom;
        /// <summary>
        /// Canvas page count after rendering, so the last page this run wrote.
        /// </summary>
        private int PageTo;
        private int PagePre;   // "Cover" if any
        private int PagePost;  // no content for this printer

        public RMDPrint() 
        {
            // RPath is joined directly to the resource file name below, so it is expected to end
            // with a path separator.
            AssemblyInfo ai = new AssemblyInfo();
            VNum = ai.Version.ToString();
            Comment = ai.Description;
            RPath = ai.RPath;
            VNum = "3";  // Printer-specific Version
        }

        
        public override void DoPrint(Packet DataPerson, Packet DataIn, Packet DataOut, Packet DataOption, Canvas C)
        {
            // Formatted as full month name, day, and four-digit year; reused for the footer's
            // "Printed" text.
            PropDate = System.DateTime.Today.ToString("MMMM d, yyyy");

            // Temp file paths collected here are deleted at the end of DoPrint.
            ArrayList trash = new ArrayList();

            // Get the form
            Template layout = new Template();
            layout.LogicIf = "$#if";
            layout.LogicElse = "$#else";
            layout.LogicEnd = "$#endif";
            layout.TableStart = "$#table";
            layout.TableStop = "$#endtable";
            layout.EntryStart = "$#entry";
            layout.EntryStop = "$#endentry";

            // With resource file
            string form = RPath + "RMDPrint.NETRes";
            ResLoad loader = new ResLoad();
            // GetTempFileName creates the file, and the extracted template is written into it
            // before FileRead parses it.
            string fname = Path.GetTempFileName();
            loader.Extract(form + "|RMD.RTF", fname);
            trash.Add(fname);
            TemplateInfo resource = layout.FileRead(fname);

            // Resource version
            string VRinfo = string.Empty;
            if (resource.Comments.TestValue("VNum")) 
            {
                // A VNum comment in the template adds one more dot-separated part to the version
                // string.
                VRinfo = "." + resource.Comments.GetString("VNum");
            }

            // Packet version
            PropVersion = DataIn.GetString("Version") + "." + DataOut.GetString("Version") + "." + VNum + VRinfo;
            // A StampOutput value replaces the composed version entirely rather than adding to it.
            if (DataIn.TestValue("StampOutput")) 
            {
                PropVersion = DataIn.GetString("StampOutput");
            }

            // Logo
            string logoSub = string.Empty;
            string logo = Path.GetTempFileName();
            // Registered even if no logo is found, because GetTempFileName has already created the
            // file.
            trash.Add(logo);
            // The JPG is tried first and the GIF second; both write to the same temp file. When
            // neither extracts, logoSub stays empty.
            if (ExtractImage(loader, form + "|Logo.jpg", logo) || ExtractImage(loader, form + "|Logo.gif", logo)) 
            {
                Bitmap myImg = new Bitmap(logo); // x-pixels by y-pixels (w x h)
                int pixwidth = myImg.Size.Width;
                int pixheight = myImg.Size.Height;
                // Width over height, compared with the 3-by-1 inch box to decide which side fills
                // it.
                float pixratio = (float) pixwidth / (float) pixheight;
                myImg.Dispose();

                int divx = 4320; // inches, times 1440
                int divy = 1440; // ^
                float divRatio = (float) divx / (float) divy;

                int w_width = 0;
                int w_height = 0;
                // Wide images are fitted to the box width, others to its height. A 600x200 image
                // (ratio 3.0, not above 3.0) gets 4320 by 1440. An 800x200 image gets 4320 by
                // 4320*200/800 = 1080. Integer division truncates.
                if (pixratio > divRatio) 
                {
                    w_width = divx;
                    w_height = divx * pixheight / pixwidth;
                } 
                else 
                {
                    w_width = divy * pixwidth / pixheight;
                    w_height = divy;
                }

                // The temp path has each backslash doubled before it goes into the image
                // directive, as is also done for $FilePath below.
                logoSub = @"\{Image,0,0," + w_width.ToString() + "," + w_height.ToString() + "," + logo.Replace("\\", "\\\\") + @",True\}";
            }
            // An empty logoSub still replaces the token, so no logo leaves nothing in its place.
            layout.SubToken("$Logo", logoSub);

            // Watermark
            string watermarkSub = string.Empty;
            string watermark = Path.GetTempFileName();
            trash.Add(watermark);
            if (ExtractImage(loader, form + "|Watermark.jpg", watermark) || ExtractImage(loader, form + "|Watermark.gif", watermark)) 
            {
                Bitmap myImg = new Bitmap(watermark); // x-pixels by y-pixels (w x h)
                int pixwidth = myImg.Size.Width;  
                int pixheight = myImg.Size.Height;
                float pixratio = (float) pixwidth / (float) pixheight;
                myImg.Dispose();

                int divx = 9360;   // 6.5 inches, in twips
                int divy = 12960;  // 9 inches, in twips
                // About 0.72, the ratio of a 6.5 by 9 inch area.
                float divRatio = (float) divx / (float) divy;

                int w_width = 0;
                int w_height = 0;
                // A 500x1000 image (ratio 0.5) takes the else branch: width 12960*500/1000 = 6480,
                // height 12960.
                if (pixratio > divRatio) 
                {
                    w_width = divx;
                    w_height = divx * pixheight / pixwidth;
                } 
                else 
                {
                    w_width = divy * pixwidth / pixheight;
                    w_height = divy;
                }

                watermarkSub = @"\{Image,0,0," + w_width.ToString() + "," + w_height.ToString() + "," + watermark.Replace("\\", "\\\\") + @",True\}";
            }
            layout.SubToken("$Watermark", watermarkSub);

            // Same as others...
            layout.SubToken("$ProposalDate", PropDate);
            layout.SubToken("$ProposalVersion", PropVersion);

            layout.SubToken("$CNameFirst", DataPerson.GetString("ClientNameFirst"));
            layout.SubToken("$CNameMiddle", DataPerson.GetString("ClientNameMiddle"));
            layout.SubToken("$CNameLast", DataPerson.GetString("ClientNameLast"));
            layout.SubToken("$CName", DataPerson.GetString("ClientName"));
            layout.SubToken("$CStateCode", DataPerson.GetString("ClientStateCode"));
            layout.SubToken("$CStateName", DataPerson.GetString("ClientStateName"));
            // Conditional leaves the token unset when the value is blank or whitespace only.
            Conditional(layout, "$CZip", DataPerson.GetString("ClientZip"));
            // The locale is empty when the city is empty, so the token is then left unset as well.
            Conditional(layout, "$CLocale", GetLocale(DataPerson.GetString("ClientCity"), DataPerson.GetString("ClientStateCode"), DataPerson.GetString("ClientZip")));            
            layout.SubToken("$CDOB", DataPerson.GetDateTime("ClientDOB").ToString("MMMM d, yyyy"));
            layout.SubToken("$CAge", DataPerson.GetInt32("ClientAge").ToString());

            // Person (option)
            if (DataPerson.GetInt32("ClientSex") == 0) 
            {
                layout.SubToken("$CSex", "Male");
            }
            else 
            {
                layout.SubToken("$CSex", "Female");
            }

            layout.SubToken("$ANameFirst", DataPerson.GetString("AgentNameFirst"));
            layout.SubToken("$ANameMiddle", DataPerson.GetString("AgentNameMiddle"));
            layout.SubToken("$ANameLast", DataPerson.GetString("AgentNameLast"));
            layout.SubToken("$AName", DataPerson.GetString("AgentName"));
            Conditional(layout, "$AAgency", DataPerson.GetString("AgentAgency"));
            Conditional(layout, "$AAddress", DataPerson.GetString("AgentAddress"));
            Conditional(layout, "$ACity", DataPerson.GetString("AgentCity"));
            layout.SubToken("$AStateCode", DataPerson.GetString("AgentStateCode"));
            layout.SubToken("$AStateName", DataPerson.GetString("AgentStateName"));
            Conditional(layout, "$AZip", DataPerson.GetString("AgentZip"));
            Conditional(layout, "$ALocale", GetLocale(DataPerson.GetString("AgentCity"), DataPerson.GetString("AgentStateCode"), DataPerson.GetString("AgentZip")));
            Conditional(layout, "$APhone", DataPerson.GetString("AgentPhone"));
            Conditional(layout, "$AEMail", DataPerson.GetString("AgentEMail"));            
            // Maybe
			string AgentLicense = DataPerson.GetString("AgentLicense");
			// The token is set only for a non-blank license, prefixed with "License: ".
			if (AgentLicense.Trim().Length > 0) 
            {
                layout.SubToken("$ALicense", "License: " + AgentLicense);
            }

            layout.SubToken("$BName", DataPerson.GetString("BrokerName"));
            layout.SubToken("$BAddress", DataPerson.GetString("BrokerAddress"));
            layout.SubToken("$BCity", DataPerson.GetString("BrokerCity"));
            layout.SubToken("$BStateCode", DataPerson.GetString("BrokerStateCode"));
            layout.SubToken("$BStateName", DataPerson.GetString("BrokerStateName"));
            layout.SubToken("$BZip", DataPerson.GetString("BrokerZip"));
            layout.SubToken("$BLocale", GetLocale(DataPerson.GetString("BrokerCity"), DataPerson.GetString("BrokerStateCode"), DataPerson.GetString("BrokerZip")));
            // The same locale string as $BLocale, joined after the street address with a comma
            // when both are present.
            layout.SubToken("$BAddressLine", GetAddressLine(DataPerson.GetString("BrokerAddress"), GetLocale(DataPerson.GetString("BrokerCity"), DataPerson.GetString("BrokerStateCode"), DataPerson.GetString("BrokerZip"))));
            layout.SubToken("$BPhone", DataPerson.GetString("BrokerPhone")); // option
            
            // Client type
            int CalcMode = DataIn.GetInt32("CalcMode");
            // Only the token for the matching mode is set; any other CalcMode value sets none of
            // the three.
            switch (CalcMode) 
            {
                case 0: 
                    layout.SubToken("$ModeOriginal", "");
                    break;
                case 1: 
                    layout.SubToken("$ModeSpouse", "");
                    break;
                case 2: 
                    layout.SubToken("$ModeNonSpouse", "");
                    break;
            }

            int imCalcYear = DataIn.GetInt32("CalcYear");
            layout.SubToken("$CalcYear", imCalcYear.ToString());
            // For a CalcYear of 2000 the tokens become "2000" and "1999".
            layout.SubToken("$LastYear", (imCalcYear - 1).ToString());

            // Electives
            layout.SubToken("$ClientAgeRMD", DataOut.GetInt32("ClientAgeRMD").ToString());
            layout.SubToken("$PlanType", DataIn.GetString("PlanType"));

            // Decisions
            if (DataIn.GetString("PlanType").IndexOf("401(k)") != -1) 
            {
                layout.SubToken("$is401k", "");
            }
            // Read once because both case 0 and case 1 below consult it.
            bool SpecialRule = DataOut.GetBoolean("SpecialRule"); // using this twice
            switch (CalcMode) 
            {
                case 0: // Original
                    bool UseSpouse = DataIn.GetBoolean("UseSpouse");
                    // Spouse tokens are set only when UseSpouse is true.
                    if (UseSpouse) 
                    {
                        layout.SubToken("$UseSpouse", "");
                        layout.SubToken("$SpouseDOB", DataIn.GetDateTime("SpouseDOB").ToString("MMMM d, yyyy"));
                        layout.SubToken("$SpouseAge", DataIn.GetInt32("SpouseAge").ToString());
                        layout.SubToken("$SpouseAgeRMD", DataOut.GetInt32("SpouseAgeRMD").ToString());
                    }
                    layout.SubToken("$Date70", DataOut.GetDateTime("Date70").ToString("MMMM d, yyyy"));
                    // In the original-owner case the special rule also sets $SpecialYear and
                    // $YearOne.
                    if (SpecialRule) 
                    {
                        layout.SubToken("$SpecialRule", "");
                        layout.SubToken("$SpecialYear", DataOut.GetString("SpecialYear"));
                        layout.SubToken("$YearOne", "");
                    }
                    layout.SubToken("$DateRBD", DataOut.GetDateTime("DateRBD").ToString("MMMM d, yyyy"));
                    break;
                case 1: // Spousal
                    layout.SubToken("$OriginalDOB", DataIn.GetDateTime("OriginalDOB").ToString("MMMM d, yyyy"));
                    layout.SubToken("$OriginalDOD", DataIn.GetDateTime("OriginalDOD").ToString("MMMM d, yyyy"));
                    layout.SubToken("$DateRBD", DataOut.GetDateTime("DateRBD").ToString("MMMM d, yyyy"));
                    layout.SubToken("$ClientAgeRBD", DataOut.GetInt32("ClientAgeRBD").ToString());
                    // In the spousal case the special rule sets the RuleRBD date instead.
                    if (SpecialRule) 
                    {
                        layout.SubToken("$SpecialRule", "");                        
                        layout.SubToken("$RuleRBD", DataOut.GetDateTime("RuleRBD").ToString("MMMM d, yyyy"));
                    }
                    break;
                case 2: // Non-spousal
                    layout.SubToken("$OriginalDOD", DataIn.GetDateTime("OriginalDOD").ToString("MMMM d, yyyy"));
                    layout.SubToken("$DateRBD", DataOut.GetDateTime("DateRBD").ToString("MMMM d, yyyy"));
                    layout.SubToken("$ClientAgeRBD", DataOut.GetInt32("ClientAgeRBD").ToString());
                    layout.SubToken("$Years", DataOut.GetInt32("Years").ToString());
                    break;
            }
            layout.SubToken("$PlanName", DataIn.GetString("PlanName"));
            layout.SubToken("$AccountValue", TextForm.SetDollar(DataIn.GetDecimal("AccountValue"), 0));
            layout.SubToken("$RMDTable", DataOut.GetString("RMDTable"));
            decimal imRMDFactor = DataOut.GetDecimal("RMDFactor");
            // A zero factor prints as "N/A"; otherwise it is shown with one decimal place.
            if (imRMDFactor == 0.0m) 
            {
                layout.SubToken("$RMDFactor", "N/A");
            } 
            else 
            {
                layout.SubToken("$RMDFactor", TextForm.SetReal(imRMDFactor, 1));
            }
            decimal imRMD = DataOut.GetDecimal("RMD");
            layout.SubToken("$RMDAmount", TextForm.SetDollar(imRMD, 0));
            // Half the RMD amount, e.g. an RMD of 10,000 gives 5,000.
            layout.SubToken("$Penalty", TextForm.SetDollar(imRMD * 0.5m, 0));

            // Pages
            bool hasPages = false;
            PagePre = 0;
            PagePost = 0;
            // Only the value 1 turns a page on. The cover page is counted in PagePre so the footer
            // loop skips it.
            if (DataOption.GetInt32("PageCover") == 1) 
            {
                hasPages = true;
                layout.SubToken("$PageCover", "");
                PagePre++;
            }
            if (DataOption.GetInt32("PageReport") == 1) 
            {
                hasPages = true;
                layout.SubToken("$PageReport", "");
            }

            // SOMETHING'S WRONG!
            if (! hasPages) 
            {
                throw new Exception("Empty output (\"Page...\" indicators all off)");
            }

            // Links
            layout.SubToken("$FilePath", CanvasEscape.Out(RPath).Replace("\\", "\\\\")); 

            // Ready!
            layout.DoLogic();
            layout.DoSub();

            // Start now...
            PageFrom = C.PageTotal;
            // Pages from this run start right after those already on the shared canvas.
            PageFrom++;
            C.PageNumber = PageFrom;
            C.SetPageSize(PageFrom, new Size(resource.PageXSize, resource.PageYSize));
            // One-inch margins on all sides, at 1440 twips per inch.
            C.MarginTop = 1440;      // twips
            C.MarginBottom = 1440;
            C.MarginLeft = 1440;
            C.MarginRight = 1440;
            C.MarginIndent = 0;

            layout.ToCanvas(C);

            // Read after ToCanvas, so PageFrom through PageTo spans the pages the template
            // produced.
            PageTo = C.PageTotal;

            // Stamp
            C.MarginTop = 0;
            C.MarginBottom = 0;

            C.FontName = "Arial";

            // Counts footer pages after skipping the cover. With 4 pages already present, PageFrom
            // is 5. If rendering ends at PageTo 7 with a cover, PagePre is 1, so pages =
            // 7-0-(5+1)+1 = 2. Footers then go on pages 6 and 7.
            int pages = PageTo - PagePost - (PageFrom + PagePre) + 1;
            for (int p = 0; p < pages; p++) 
            {
                // Footer
                C.PageNumber = PageFrom + PagePre + p;
                C.FontSize = 6;
                C.FontBold = false;
                C.FontItalic = false;
                C.FontUnder = false;

                // Left
                C.CursorY = Convert.ToInt16(10 * 1440 + 360);
                C.Justify = 0;
                C.PutText("Printed " + PropDate);
                C.NewParagraph();

                // Center
                C.CursorY = Convert.ToInt16(10 * 1440 + 360);
                C.Justify = 1;
                // Numbering restarts at 1 on the first non-cover page and counts only the footered
                // pages.
                C.PutText("Page " + (p + 1).ToString() + " of " + pages.ToString());
                C.NewParagraph();

                // Right
                C.CursorY = Convert.ToInt16(10 * 1440 + 360);
                C.Justify = 2;
                C.PutText("RMD Calculator " + PropVersion);
                C.NewParagraph();

                // Right
                C.PutText("Copyright " + System.DateTime.Today.Year.ToString() + ", TelnoVio, Inc.  All rights reserved.");
                C.NewParagraph();
            }

            // Cleanup
            int numfiles = trash.Count;
            // Deletes the template, logo and watermark temp files, whether or not images were
            // extracted into them.
            for (int f = 0; f < numfiles; f++) 
            {
                File.Delete((string)trash[f]);
            }
        }


        // Private

        private bool ExtractImage(ResLoad loader, string sname, string tname)
        {
            // Any exception from Extract is swallowed and reported as false, so DoPrint can try
            // the JPG and then the GIF.
            bool r = false;
            try 
            {
                loader.Extract(sname, tname);
                r = true;
            } 
            catch 
            {
                // suppress
            }
            return r;
        }

        private string GetAddressLine(string d_address, string d_locale) 
        {
            string r = string.Empty;

            r = r + d_address;
            // Joins with ", " only when both parts are non-empty. "12 Main St" plus "Springfield,
            // IL  62701" gives "12 Main St, Springfield, IL  62701". An empty address gives the
            // locale alone.
            if (d_locale.Length > 0) 
            {
                if (r.Length > 0) 
                {
                    r = r + ", ";
                }
                r = r + d_locale;
            }

            return r;
        }
        
        private string GetLocale(string d_city, string d_state, string d_zip) 
        {
            string r = string.Empty;

            // The state and ZIP are dropped when the city is empty. Otherwise the result looks
            // like "Springfield, IL  62701", with two spaces before the ZIP. The ZIP is appended
            // only when present.
            if (d_city.Length > 0) 
            {
                r = r + d_city + ", " + d_state;
                if (d_zip.Length > 0) 
                {
                    r = r + "  " + d_zip;
                }
            }

            return r;
        }

        private void Conditional(Template layout, string tkey, string tdata) 
        {
            // Whitespace-only values count as blank, so the token stays unset.
            if (tdata.Trim().Length > 0) 
            {
                layout.SubToken(tkey, tdata);
            }
        }
    }
}
