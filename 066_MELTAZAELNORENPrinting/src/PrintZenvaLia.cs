/*
 * Fills one print layout with translated captions and values from the job data, and adds it to the
 * list of reports the surrounding print job collates. PrepareReports reads the job's CLegType into
 * the type field and loads a text table the first time it is needed. When the
 * IncludeJobReport-ZenvaLia print flag is set, it runs PrepareMyoFabReport. That method creates,
 * selects and opens the layout file, then calls DoTranslation to replace caption labels and
 * SetValues to replace value labels, both branching on the same type string. It then records the
 * report as a ReportDetails entry in the inherited generatedReports list. GetFixedDataItemPath
 * works out where the layout and text files sit on disk.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Printing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Printing
{
    /// <summary>
    /// Summary description for PrintZenvaLia.
    /// </summary>
    public class PrintZenvaLia : PrintJob
    {
        /// <summary>
        /// Set by each PrepareReports call, so DoTranslation and SetValues depend on PrepareReports
        /// running first. Every comparison against it uses string.Equals, which is ordinal and
        /// case-sensitive, so a value such as "cbrace" or "CBrace " matches no branch.
        /// </summary>
        private string type;

        private static string CRLF = Environment.NewLine;

        public PrintZenvaLia()
        {
        } // Constructor

        public override ArrayList PrepareReports()
        {
            // type
            if (this.DataBlob.JobValueExists("CLegType"))
            {
                // ToString() is called on whatever object the job store holds, so a branch is
                // chosen only when that object's text form equals one of the type names exactly.
                type = (this.DataBlob.GetJobValue("CLegType")).ToString();
            }
            else
            {
                // With an empty type, the ZenvaLia text file is used below. In DoTranslation and
                // SetValues no device branch matches, so the parameter and mode labels keep the
                // text the layout file carries. The Reha caption and value are blanked, and the
                // shared captions are still translated.
                type = "";
            }

            // Setup the report
            if (obTranslation == null)
            {
                // Only CBrace uses the brace text file. Every other value, including "", falls
                // back to the ZenvaLia texts.
                if (type.Equals("CBrace"))
                {
                    // The table is built only while obTranslation is still null. A later
                    // PrepareReports call on the same object therefore keeps the first file
                    // chosen, even if CLegType has since changed. Language is passed so that
                    // GetTranslation returns text in the job's language.
                    obTranslation = new OBTranslation(GetFixedDataItemPath("CBraceText.dat", false), this.Language, true);
                }
                else
                {
                    // Passing false makes GetFixedDataItemPath look in the executing assembly's
                    // own folder, not in a separate FixedData folder.
                    obTranslation = new OBTranslation(GetFixedDataItemPath("ZenvaLiaText.dat", false), this.Language, true);
                }
                obTranslation.GetTranslation(1);
            }

            // The object returned is unboxed with a bool cast, which throws InvalidCastException
            // if the stored print value is not a boolean. The false argument travels with the key
            // into GetPrintValue.
            if ((bool)this.DataBlob.GetPrintValue("IncludeJobReport-ZenvaLia", false))
            {
                // Runs only after type and obTranslation are set above, because both the caption
                // and value steps inside read them.
                PrepareMyoFabReport();
            }
            // generatedReports is only added to when the ZenvaLia report is selected, so with the
            // flag off the list comes back without this report. PrepareMyoFabReport appends to it,
            // and never clears it.
            return generatedReports;
        } // PrepareReports


        /// <summary>
        /// Replaces caption labels in the current report with text from obTranslation, in four
        /// independent steps: parameter captions by type, mode captions, the Reha Mode caption, and
        /// captions shared by every type. Each step is its own if chain, so one type can match in
        /// one step and fall through in another. For example, CLegBasic gets seven parameter
        /// captions, blank mode captions, a blank Reha caption and the shared captions. Labels are
        /// addressed by name, so these names must match the label names in the ZenvaLia.rpx layout.
        /// </summary>
        private void DoTranslation()
        {
            // Any exception inside this block, whether from GetTranslation, GetJobValue or a
            // ToString on a null value, jumps to the catch. The catch blanks every caption,
            // including those already written, so one failed lookup leaves the page without
            // captions.
            try
            {
                // CLeg StandMode / DualMode
                if ((type.Equals("CLeg2ndStandMode")) || (type.Equals("CLeg2ndMode")) || (type.Equals("CLegBasic")) || (type.Equals("CLegFacelift")))
                {
                    this.whichARPrintReport.LabelTextReplace("MaxLoad", obTranslation.GetTranslation(603)); // 603 = Maximum load reversal at the heel/toe for %1 cycles / 1 = 3 cn
                    this.whichARPrintReport.LabelTextReplace("StanceFlexion", obTranslation.GetTranslation(604)); // 604 = Stance flexion resistance
                    this.whichARPrintReport.LabelTextReplace("Yielding", obTranslation.GetTranslation(609)); // 609 = Yielding stance extension in case of fault torque
                    this.whichARPrintReport.LabelTextReplace("SwingExt", obTranslation.GetTranslation(607)); // 607 = Flexion resistance during swing phase extension
                    this.whichARPrintReport.LabelTextReplace("FlexDamping", obTranslation.GetTranslation(608)); // 608 = Flexion damping during the initial swing phase flexion
                    this.whichARPrintReport.LabelTextReplace("KneeAngle", obTranslation.GetTranslation(606)); // 606 = Knee angle threshold (dynamic) during swing phase
                    this.whichARPrintReport.LabelTextReplace("DynamicFactor", obTranslation.GetTranslation(605)); // 605 = Dynamic factor for the flexion damping during the initial swing
                    // The CLeg group blanks these three captions because only the CBrace branch
                    // fills them, with entries 632, 633 and 631.
                    this.whichARPrintReport.LabelTextReplace("FlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("FlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("StandTimer", "");
                }
                    // Brace
                else if (type.Equals("CBrace"))
                {
                    this.whichARPrintReport.LabelTextReplace("MaxLoad", obTranslation.GetTranslation(603)); // 603 = Maximum load reversal at the heel/toe for %1 cycles / 1 = 3 cn
                    this.whichARPrintReport.LabelTextReplace("StanceFlexion", obTranslation.GetTranslation(604)); // 604 = Stance flexion resistance
                    this.whichARPrintReport.LabelTextReplace("Yielding", obTranslation.GetTranslation(609)); // 609 = Yielding stance extension in case of fault torque
                    this.whichARPrintReport.LabelTextReplace("SwingExt", obTranslation.GetTranslation(607)); // 607 = Flexion resistance during swing phase extension
                    this.whichARPrintReport.LabelTextReplace("FlexDamping", obTranslation.GetTranslation(608)); // 608 = Flexion damping during the initial swing phase flexion
                    this.whichARPrintReport.LabelTextReplace("KneeAngle", obTranslation.GetTranslation(606)); // 606 = Knee angle threshold (dynamic) during swing phase
                    this.whichARPrintReport.LabelTextReplace("DynamicFactor", obTranslation.GetTranslation(605)); // 605 = Dynamic factor for the flexion damping during the initial swing

                    // Apart from these three extra captions, CBrace writes the same parameter
                    // captions as the CLeg group above.
                    this.whichARPrintReport.LabelTextReplace("FlexPlus", obTranslation.GetTranslation(632)); // 632 = Stance flexion resistance +
                    this.whichARPrintReport.LabelTextReplace("FlexPlusTime", obTranslation.GetTranslation(633)); // 633 = Stance flexion resistance + Time
                    this.whichARPrintReport.LabelTextReplace("StandTimer", obTranslation.GetTranslation(631));

                }
                    // CompactMode Basic
                else if (type.Equals("CompactBasic"))
                {
                    this.whichARPrintReport.LabelTextReplace("MaxLoad", obTranslation.GetTranslation(603)); // 603 = Maximum load reversal at the heel/toe for %1 cycles / 1 = 3 cn
                    this.whichARPrintReport.LabelTextReplace("StanceFlexion", obTranslation.GetTranslation(604)); // 604 = Stance flexion resistance
                    // For both Compact types, the Yielding label receives entry 383 instead of
                    // 609. This matches SetValues, which fills ValueYielding from
                    // SwingPhaseDamping rather than StanceExtension for these types.
                    this.whichARPrintReport.LabelTextReplace("Yielding", obTranslation.GetTranslation(383)); // 383 = Flexion damping during swing phase
                    // The remaining seven parameter captions are blanked, because the Compact
                    // branches fill only MaxLoad, StanceFlexion and Yielding.
                    this.whichARPrintReport.LabelTextReplace("SwingExt", "");
                    this.whichARPrintReport.LabelTextReplace("FlexDamping", "");
                    this.whichARPrintReport.LabelTextReplace("KneeAngle", "");
                    this.whichARPrintReport.LabelTextReplace("DynamicFactor", "");
                    this.whichARPrintReport.LabelTextReplace("FlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("FlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("StandTimer", "");

                }
                    // CompactMode Neu
                else if (type.Equals("CompactNeu"))
                {
                    this.whichARPrintReport.LabelTextReplace("MaxLoad", obTranslation.GetTranslation(603)); // 603 = Maximum load reversal at the heel/toe for %1 cycles / 1 = 3 cn
                    this.whichARPrintReport.LabelTextReplace("StanceFlexion", obTranslation.GetTranslation(604)); // 604 = Stance flexion resistance
                    this.whichARPrintReport.LabelTextReplace("Yielding", obTranslation.GetTranslation(383)); // 383 = Flexion damping during swing phase
                    // CompactNeu blanks the same labels as CompactBasic. The order differs, but
                    // each call targets a different label, so the result is the same.
                    this.whichARPrintReport.LabelTextReplace("FlexDamping", "");
                    this.whichARPrintReport.LabelTextReplace("SwingExt", "");
                    this.whichARPrintReport.LabelTextReplace("KneeAngle", "");
                    this.whichARPrintReport.LabelTextReplace("DynamicFactor", "");
                    this.whichARPrintReport.LabelTextReplace("FlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("FlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("StandTimer", "");

                }

                // CLeg StandMode / DualMode
                if ((type.Equals("CLeg2ndStandMode")) || (type.Equals("CLeg2ndMode")) || (type.Equals("CBrace")))
                {
                    // Mode captions form a separate chain, so CBrace joins the two 2nd-mode CLeg
                    // types here even though it had its own branch above. Types outside these
                    // three groups and the two below, such as "", leave the three mode labels as
                    // the layout has them.
                    this.whichARPrintReport.LabelTextReplace("2ndMode", obTranslation.GetTranslation(610));
                    this.whichARPrintReport.LabelTextReplace("BasicFlex", obTranslation.GetTranslation(506));
                    this.whichARPrintReport.LabelTextReplace("IncreasedDamp", obTranslation.GetTranslation(507));
                }
                else if (type.Equals("CLegFacelift"))
                {
                    // CLegFacelift differs from the group above only in taking the 2ndMode caption
                    // from entry 522 instead of 610.
                    this.whichARPrintReport.LabelTextReplace("2ndMode", obTranslation.GetTranslation(522));
                    this.whichARPrintReport.LabelTextReplace("BasicFlex", obTranslation.GetTranslation(506));
                    this.whichARPrintReport.LabelTextReplace("IncreasedDamp", obTranslation.GetTranslation(507));

                }
                else if (type.Equals("CompactBasic") || type.Equals("CLegBasic") || type.Equals("CompactNeu"))
                {
                    // The single-mode types blank all three mode captions, and SetValues blanks
                    // the matching ValueBasicFlex and ValueIncreasedDamp for them.
                    this.whichARPrintReport.LabelTextReplace("2ndMode", "");
                    this.whichARPrintReport.LabelTextReplace("BasicFlex", "");
                    this.whichARPrintReport.LabelTextReplace("IncreasedDamp", "");
                }

                // Because && short-circuits, StandMode is read only when type is CompactNeu. The
                // text must be exactly "1": for CompactNeu with "0" or "2", the next test fails as
                // well, and the final else blanks the caption.
                if (type.Equals("CompactNeu") && ((this.DataBlob.GetJobValue("StandMode")).ToString().Equals("1")))
                {
                    this.whichARPrintReport.LabelTextReplace("Reha Mode", obTranslation.GetTranslation(800)); // 3 - REHA
                }
                else if ((type.Equals("CLegFacelift")) || (type.Equals("CBrace")))
                {
                    // SecureMode is read only for CLegFacelift and CBrace. "1" sets caption 901
                    // and anything else blanks it. SetValues applies the same test to ValueReha,
                    // so the caption and its value appear or vanish together.
                    if ((this.DataBlob.GetJobValue("SecureMode")).ToString().Equals("1"))
                    {
                        this.whichARPrintReport.LabelTextReplace("Reha Mode", obTranslation.GetTranslation(901));
                    }
                    else
                    {
                        this.whichARPrintReport.LabelTextReplace("Reha Mode", "");
                    }
                }
                else
                {
                    this.whichARPrintReport.LabelTextReplace("Reha Mode", "");
                }
                // These shared captions are written for every type, including "" and unrecognised
                // values, after the type-specific steps have run.
                this.whichARPrintReport.LabelTextReplace("Dataoverview", obTranslation.GetTranslation(600)); // 600 =  PATIENTEN Dateneinsicht
                this.whichARPrintReport.LabelTextReplace("Patient", obTranslation.GetTranslation(4103)); // 4103 = Patient
                // CBrace gets no foot size row: both this caption and ValueFootSize in SetValues
                // are blanked for it.
                if (type.Equals("CBrace"))
                {
                    this.whichARPrintReport.LabelTextReplace("FootSize", "");
                }
                else
                {
                    this.whichARPrintReport.LabelTextReplace("FootSize", obTranslation.GetTranslation(313)); // 313 = Foot Size
                }
                this.whichARPrintReport.LabelTextReplace("Weight", obTranslation.GetTranslation(315)); // 315 = Weight
                this.whichARPrintReport.LabelTextReplace("(without Prothesis)", obTranslation.GetTranslation(317)); // 317 = (without Prothesis)
                this.whichARPrintReport.LabelTextReplace("C-Leg", obTranslation.GetTranslation(4104)); // 4104 = C-Leg...
                this.whichARPrintReport.LabelTextReplace("Serialnumber", obTranslation.GetTranslation(117)); // 117 = Serialnumber:
                this.whichARPrintReport.LabelTextReplace("Ruleset", obTranslation.GetTranslation(4101)); // 4101 = Ruleset
                this.whichARPrintReport.LabelTextReplace("Notes", obTranslation.GetTranslation(4102)); // 4102 = Notes
                this.whichARPrintReport.LabelTextReplace("Settings", obTranslation.GetTranslation(300));
            }

            catch (Exception ex)
            {
                // Blanks each caption label the try block can set, covering all four steps. A
                // failure part way through therefore leaves no mix of translated captions and raw
                // layout text.
                this.whichARPrintReport.LabelTextReplace("Dataoverview", "");
                this.whichARPrintReport.LabelTextReplace("Patient", "");
                this.whichARPrintReport.LabelTextReplace("FootSize", "");
                this.whichARPrintReport.LabelTextReplace("Weight", "");
                this.whichARPrintReport.LabelTextReplace("(without Prothesis)", "");
                this.whichARPrintReport.LabelTextReplace("C-Leg", "");
                this.whichARPrintReport.LabelTextReplace("Serialnumber", "");
                this.whichARPrintReport.LabelTextReplace("Ruleset", "");
                this.whichARPrintReport.LabelTextReplace("Notes", "");
                this.whichARPrintReport.LabelTextReplace("Settings", "");
                this.whichARPrintReport.LabelTextReplace("MaxLoad", "");
                this.whichARPrintReport.LabelTextReplace("StanceFlexion", "");
                this.whichARPrintReport.LabelTextReplace("Yielding", "");
                this.whichARPrintReport.LabelTextReplace("SwingExt", "");
                this.whichARPrintReport.LabelTextReplace("FlexDamping", "");
                this.whichARPrintReport.LabelTextReplace("KneeAngle", "");
                this.whichARPrintReport.LabelTextReplace("DynamicFactor", "");
                this.whichARPrintReport.LabelTextReplace("Reha Mode", "");
                this.whichARPrintReport.LabelTextReplace("2ndMode", "");
                this.whichARPrintReport.LabelTextReplace("BasicFlex", "");
                this.whichARPrintReport.LabelTextReplace("IncreasedDamp", "");
                this.whichARPrintReport.LabelTextReplace("FlexPlus", "");
                this.whichARPrintReport.LabelTextReplace("FlexPlusTime", "");
                this.whichARPrintReport.LabelTextReplace("StandTimer", "");
                return;
            }
        } // DoTranslation


        /// <summary>
        /// Fills the Value* labels from job data, branching on the same type groups as
        /// DoTranslation so that each value sits beside its caption. Values are written with
        /// ToString(), so the page shows each stored object's default text form, with no rounding
        /// or units added here. Caption and value labels have separate names, so this method and
        /// DoTranslation never write the same label.
        /// </summary>
        private void SetValues()
        {
            // As in DoTranslation, any exception in this block sends control to the catch, which
            // blanks every value label, including ones already written.
            try
            {
                // Serial number, ruleset and HE are read without an existence check, unlike
                // FootSize and PatientWeight below. A null result throws on ToString and leads to
                // the catch path.
                this.whichARPrintReport.LabelTextReplace("ValueSerialnumber", (this.DataBlob.GetJobValue("Serialnumber")).ToString());
                this.whichARPrintReport.LabelTextReplace("ValueRuleset", (this.DataBlob.GetJobValue("Ruleset")).ToString());
                this.whichARPrintReport.LabelTextReplace("ValueHE", (this.DataBlob.GetJobValue("Electronic")).ToString()); // HE = Heel-Elektronik

                if (type.Equals("CBrace"))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueFootSize", "");
                }
                else
                {
                    // For every type other than CBrace, including "", a missing FootSize prints
                    // "--" rather than an empty label.
                    if (this.DataBlob.JobValueExists("FootSize"))
                    {
                        this.whichARPrintReport.LabelTextReplace("ValueFootSize", (this.DataBlob.GetJobValue("FootSize")).ToString());
                    }
                    else
                    {
                        this.whichARPrintReport.LabelTextReplace("ValueFootSize", "--");
                    }
                }

                // A missing PatientWeight likewise prints "--" for every type.
                if (this.DataBlob.JobValueExists("PatientWeight"))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueWeight", (this.DataBlob.GetJobValue("PatientWeight")).ToString());
                }
                else
                {
                    this.whichARPrintReport.LabelTextReplace("ValueWeight", "--");
                }

                // Notes come from the parent JobLevel level, not the job itself. When absent,
                // ValueNotes is left untouched rather than set to "" or "--".
                if (this.DataBlob.ParentValueExists(ParentDataLevel.JobLevel, "Notes"))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueNotes", (this.DataBlob.GetParentValue(ParentDataLevel.JobLevel, "Notes")).ToString());
                }

                // CLeg StandMode / DualMode / Basic / Facelift
                if ((type.Equals("CLeg2ndStandMode")) || (type.Equals("CLeg2ndMode")))
                {
                    // The two 2nd-mode CLeg types print nine stored values. The mode values come
                    // from keys ending in "*2", and these key names are looked up exactly as
                    // written, asterisk included.
                    this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("StanceExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueSwingExt", (this.DataBlob.GetJobValue("SwingExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", (this.DataBlob.GetJobValue("InitialSwingFlex")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", (this.DataBlob.GetJobValue("KneeAngleThres")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", (this.DataBlob.GetJobValue("DynamicFactor")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", (this.DataBlob.GetJobValue("BasicFlexion*2")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", (this.DataBlob.GetJobValue("IncreasedDamping*2")).ToString());
                    // These three are blanked to match the blank FlexPlus, FlexPlusTime and
                    // StandTimer captions that DoTranslation writes for this type.
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");
                }
                else if (type.Equals("CBrace"))
                {
                    // CBrace prints the same nine values as the 2nd-mode CLeg types, plus
                    // StanceFlexionPlus, StanceFlexionPlusTime and StanceFunctionTimer for the
                    // three captions only it receives.
                    this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("StanceExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueSwingExt", (this.DataBlob.GetJobValue("SwingExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", (this.DataBlob.GetJobValue("InitialSwingFlex")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", (this.DataBlob.GetJobValue("KneeAngleThres")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", (this.DataBlob.GetJobValue("DynamicFactor")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", (this.DataBlob.GetJobValue("BasicFlexion*2")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", (this.DataBlob.GetJobValue("IncreasedDamping*2")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", (this.DataBlob.GetJobValue("StanceFlexionPlus")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", (this.DataBlob.GetJobValue("StanceFlexionPlusTime")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStandTimer", (this.DataBlob.GetJobValue("StanceFunctionTimer")).ToString());
                }
                else if (type.Equals("CLegFacelift"))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("StanceExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueSwingExt", (this.DataBlob.GetJobValue("SwingExtension")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", (this.DataBlob.GetJobValue("InitialSwingFlex")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", (this.DataBlob.GetJobValue("KneeAngleThres")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", (this.DataBlob.GetJobValue("DynamicFactor")).ToString());
                    // CLegFacelift joins two stored values per mode label with " / ". For example,
                    // BasicFlexion*2 of 3 and BasicFlexion3*3 of 5 print "3 / 5". Both keys must
                    // be present, since a failure on either sends the method to the catch.
                    this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", (this.DataBlob.GetJobValue("BasicFlexion*2")).ToString() + " / " + (this.DataBlob.GetJobValue("BasicFlexion3*3")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", (this.DataBlob.GetJobValue("IncreasedDamping*2")).ToString() + " / " + (this.DataBlob.GetJobValue("IncreasedDamping3*3")).ToString());

                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");
                }
                // CompactMode Basic
                else if (type.Equals("CompactBasic"))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                    // For both Compact types, ValueYielding is filled from SwingPhaseDamping,
                    // matching caption 383 that DoTranslation places in the Yielding label.
                    this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("SwingPhaseDamping")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueSwingExt", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", "");
                    this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", "");
                    this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", "");
                    this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", "");
                    this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");
                }
                // CompactMode Neu
                else if (type.Equals("CompactNeu"))
                {
                    // CompactNeu prints the same three values and blanks the same nine labels as
                    // CompactBasic; only its Reha value below differs.
                    this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("SwingPhaseDamping")).ToString());
                    this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", "");
                    this.whichARPrintReport.LabelTextReplace("ValueSwingExt", "");
                    this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", "");
                    this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", "");
                    this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", "");
                    this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                    this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                    this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");
                  }

                  else if (type.Equals("CLegBasic"))
                  {
                        // CLegBasic fills the seven parameter values that DoTranslation captions
                        // for it. It blanks the two mode values because their captions are blank
                        // for this type.
                        this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", (this.DataBlob.GetJobValue("MaxToeHeelLoad")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", (this.DataBlob.GetJobValue("StanceFlexion")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueYielding", (this.DataBlob.GetJobValue("StanceExtension")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueSwingExt", (this.DataBlob.GetJobValue("SwingExtension")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", (this.DataBlob.GetJobValue("InitialSwingFlex")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", (this.DataBlob.GetJobValue("KneeAngleThres")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", (this.DataBlob.GetJobValue("DynamicFactor")).ToString());
                        this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", "");
                        this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", "");

                        this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                        this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                        this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");
                  }

                // Uses the same conditions as the Reha Mode caption in DoTranslation, with entries
                // 615 and 902 as the value text. If these conditions are changed, both methods
                // must be changed together, or a caption will print without its value.
                if (type.Equals("CompactNeu") && ((this.DataBlob.GetJobValue("StandMode")).ToString().Equals("1")))
                {
                    this.whichARPrintReport.LabelTextReplace("ValueReha", obTranslation.GetTranslation(615));
                }
                else if ((type.Equals("CLegFacelift")) || (type.Equals("CBrace")))
                {
                    if ((this.DataBlob.GetJobValue("SecureMode")).ToString().Equals("1"))
                    {
                        this.whichARPrintReport.LabelTextReplace("ValueReha", obTranslation.GetTranslation(902));
                    }
                    else
                    {
                        this.whichARPrintReport.LabelTextReplace("ValueReha", "");
                    }
                }
                else
                {
                    this.whichARPrintReport.LabelTextReplace("ValueReha", "");
                }
            }
            catch (Exception ex)
            {
                // On failure every value label is blanked, including ValueNotes. The try block
                // leaves ValueNotes untouched when Notes is absent, so the two paths treat it
                // differently.
                this.whichARPrintReport.LabelTextReplace("ValueMaxLoad", "");
                this.whichARPrintReport.LabelTextReplace("ValueStanceFlexion", "");
                this.whichARPrintReport.LabelTextReplace("ValueYielding", "");
                this.whichARPrintReport.LabelTextReplace("ValueSwingExt", "");
                this.whichARPrintReport.LabelTextReplace("ValueFlexDamping", "");
                this.whichARPrintReport.LabelTextReplace("ValueKneeAngle", "");
                this.whichARPrintReport.LabelTextReplace("ValueDynamicFactor", "");
                this.whichARPrintReport.LabelTextReplace("ValueBasicFlex", "");
                this.whichARPrintReport.LabelTextReplace("ValueIncreasedDamp", "");

                this.whichARPrintReport.LabelTextReplace("ValueSerialnumber", "");
                this.whichARPrintReport.LabelTextReplace("ValueRuleset", "");
                this.whichARPrintReport.LabelTextReplace("ValueHE", "");
                this.whichARPrintReport.LabelTextReplace("ValueFootSize", "");
                this.whichARPrintReport.LabelTextReplace("ValueWeight", "");
                this.whichARPrintReport.LabelTextReplace("ValueReha", "");
                this.whichARPrintReport.LabelTextReplace("ValueNotes", "");
                this.whichARPrintReport.LabelTextReplace("ValueFlexPlus", "");
                this.whichARPrintReport.LabelTextReplace("ValueFlexPlusTime", "");
                this.whichARPrintReport.LabelTextReplace("ValueStandTimer", "");

            }

        }


        /// <summary>
        /// Prepares Report with myo.fab.
        /// </summary>
        private void PrepareMyoFabReport()
        {
            // Setup the report
            this.whichARPrintReport.ReportCreate("ZenvaLiaReport");
            // Make this report current
            this.whichARPrintReport.ReportSetCurrent("ZenvaLiaReport");
            // Open the report
            int result = this.whichARPrintReport.ReportOpen(GetFixedDataItemPath("ZenvaLia.rpx", false));

            // Create, select and open must run in this order, because the label replacements that
            // follow act on the current report. A nonzero code from ReportOpen only shows a
            // message; the method carries on, so captions and values are still applied and the
            // report is still added to the list.
            if (result != 0)
            {
                // MessageBox.Show blocks until the user dismisses it, so this path waits for input
                // on the desktop before printing continues.
                System.Windows.Forms.MessageBox.Show("Error - " + result);
            }

            // Both steps need the type and obTranslation that PrepareReports sets. Because they
            // write disjoint label names, swapping them would not change the output.
            DoTranslation();
            SetValues();

            // The details entry is what the collation step sees. ReportName must equal the name
            // passed to ReportCreate and ReportSetCurrent so that it refers to the report filled
            // above.
            ReportDetails REPORT_8 = new ReportDetails();

            // Add Details to information for final report Collation
            REPORT_8.ReportName = "ZenvaLiaReport";
            // The length is a fixed value for this layout; nothing written above changes it.
            REPORT_8.ReportLength = 5.7;
            // Add the report to the final report list
            generatedReports.Add(REPORT_8);
        }

        
        /// <summary>
        /// Builds the path of a data file shipped with the program. With false, the file sits next
        /// to the executing assembly, for example C:\App\bin\x.dll gives C:\App\bin\ZenvaLiaText.dat.
        /// With true, the parent of that folder plus FixedData is used, giving
        /// C:\App\FixedData\ZenvaLiaText.dat.
        /// </summary>
        private string GetFixedDataItemPath(string fixedDataItemFilename, bool useSeparateFixedDataDir)
        {
            // Stays empty in the separate-directory branch when the assembly folder has no parent,
            // for example an assembly at a drive root. Path.Combine then returns the bare file
            // name, which file APIs resolve against the current working directory.
            string fixedDataItemPath = "";
            DirectoryInfo fixedDataDir;
            // Every call in this class passes false, so the shown calls always take the
            // assembly-folder branch.
            if (useSeparateFixedDataDir)
            {
                // use separate FixedData directory: remove last directory ( = "bin") and go to /FixedData
                string executingAssemblyDir = Assembly.GetExecutingAssembly().Location;
                // Location is the full path of the loaded assembly file; GetDirectoryName strips
                // the file name to leave its folder.
                fixedDataDir = new DirectoryInfo(Path.GetDirectoryName(executingAssemblyDir));
                if (fixedDataDir.Parent != null)
                {
                    fixedDataDir = fixedDataDir.Parent;
                    // The trailing separator does no harm, because Path.Combine does not add a
                    // second one before the file name.
                    fixedDataItemPath = Path.Combine(fixedDataDir.FullName, "FixedData") + Path.DirectorySeparatorChar;
                }
            }
            else
            {
                // use the executing assembly's directory
                fixedDataItemPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            // If fixedDataItemFilename were an absolute path, Path.Combine would return it
            // unchanged and ignore the folder built above.
            string result = Path.Combine(fixedDataItemPath, fixedDataItemFilename);
            return result;
        }


    } // PrintZenvaLia
} // MELTAZA.ELNOREN.Printing
