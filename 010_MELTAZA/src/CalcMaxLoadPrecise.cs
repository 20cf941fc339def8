/*
 * Estimates a stable maximum-load value from a stream of C-Leg samples, each a 16-character hex
 * frame, and reports it through static fields and two events. g_max_StartAutomatik resets the
 * state. For each sample, g_max_Hex2Dec fills CLegData, g_max_Datenuebernahme copies it into CLeg
 * and publishes the outputs, g_MAX_DetermineRuleNr optionally derives a rule number, and
 * g_max_Schrittanalyse does the step analysis. The step analysis detects step ends from the knee
 * angle, latches each step's load extremes and period, and admits a step only after the rule
 * sequence 3, 4, 5, 1. Admitted steps feed ring buffers whose mean maximum load must stay steady
 * for ten valid steps. All state is static, so only one calculation can run at a time.
 */
using System;


internal static class CalcMaxLoadPrecise
{
    /// <summary>
    /// The value passed is max_fine_Steps minus Stabil, which is the number of stable steps still
    /// required, not a count of valid steps; it goes to zero and below once Stabil reaches 10.
    /// </summary>
    public delegate void ValidStepsChangedDelegate(int validSteps);

    /// <summary>
    /// Raised with AvgDefault on every g_max_Datenuebernahme call once AvgDefault is positive and
    /// Stabil is above 9, so it can fire repeatedly for the same result.
    /// </summary>
    public delegate void CalcFinishedDelegate(int maxValue);

    public static event ValidStepsChangedDelegate ValidStepsChanged;//can be used to show a progress

    public static event CalcFinishedDelegate CalcFinished;

    /// <summary>
    /// History of one per-step characteristic: Data is a ring buffer written at index i, aktuell
    /// holds the value latched at the last step end, and avg/sigma are recomputed from Data after
    /// each write.
    /// </summary>
    private struct Daten
    {
        public int[] Data;
        public int i;
        public int aktuell;
        public double avg;
        public double sigma;

        public void Initialize()
        {
            // The array has 51 slots because Indexaktualisierung lets the write index reach NData
            // (50) before wrapping to 0.
            Data = new int[51];
        }
    }


    /// <summary>
    /// Return value of AvgSigma: the mean and population standard deviation of a Daten buffer.
    /// </summary>
    private struct Statistik
    {
        public double avg;
        public double sigma;
    }



    // NData = Anzahl der maximal einzulesenden Schritte.

    private const int NData = 50;



    // Datenerfassungszeit in ms, in der die Daten eingelesen werden müssen.

    private const int SampleTime = 20;
    private const int normal = 20;


    #region Variablen und Konstanten


    /// <summary>
    /// Decoded fields of one sample, taken from CLegData entries 1, 2, 3, 4 and 7 by
    /// g_max_Datenuebernahme; k is the knee value and L the load value used throughout the
    /// analysis.
    /// </summary>
    private struct CLegDaten
    {
        public int Rule;
        public int k;
        public int kd;
        public int L;
        public int t_Cleg;
    }


    // Ausgaberegister
    public static int g_MAX_KNIE;
    public static int g_MAX_ZEHENfUSS;
    public static int g_MAX_STEPSsTILLrEQUIRED;
    const int max_fine_Steps = 10;		//Anzahl der gültigen Schritte zur Feinberechnung der Bremslast
    public static int g_MAX_AVERAGE;

    /// <summary>
    /// Eight byte values, each decoded by g_max_Hex2Dec from one pair of hex characters.
    /// </summary>
    static int[] CLegData = new int[8];
    /// <summary>
    /// Rule chosen by g_MAX_DetermineRuleNr; it is used instead of CLeg.Rule only when
    /// g_MAX_RuleInterpreter is true.
    /// </summary>
    static int RuleNr;
    /// <summary>
    /// Remaining rule-timer time in ms; it is decremented by SampleTime on each
    /// g_MAX_DetermineRuleNr call while RuleTimerActive is set.
    /// </summary>
    static int RuleTimer;
    static bool RuleTimerActive;
    static int RuleTimeoutRule;

    /// <summary>
    /// Slots 0 to 2 hold the candidate successor rules, tried in order, and slot 3 is overwritten
    /// with the current RuleNr so that staying in the current rule is the last fallback.
    /// </summary>
    static int[] NextRule = new int[4];

    // Steuervariable für die RuleInterpretation der CLeg-Daten
    public static bool g_MAX_RuleInterpreter;
    /// <summary>
    /// Progress through the 3, 4, 5, 1 rule sequence that RuleAbfolgeOK tracks across calls; 0
    /// means no sequence is in progress.
    /// </summary>
    static int savedRule;

    // Eingabevariablen die von der Achsenprogrammierung übergeben werden müssen.
    private static int Geschwindigkeit = 20;
    private static int Berg = 20; //berg konnte im Projekt NICHT aufgelöst werden und wird hier somit auf normale Bedinungen gesetzt

    static CLegDaten CLeg;

    /// <summary>
    /// Peak knee value of the current flexion: 0 means armed, and 255 means a step end has already
    /// been counted for this flexion.
    /// </summary>
    static int KMax;
    /// <summary>
    /// LoadMax and LoadMin start at 128, the reset value used for both, and only widen when L
    /// passes 140 or drops below 125.
    /// </summary>
    static int LoadMax;
    static int LoadMin;
    static int t_Period;
    static int Maximalflexion;

    /// <summary>
    /// True only during the call in which TrenneSchritt detects a step end; Kennwertermittlung and
    /// the ValidStepBefore switch rely on this one-call pulse.
    /// </summary>
    static bool NeuerSchritt;
    /// <summary>
    /// Milliseconds since the last step that TesteSchritt rated 100, capped at 30000.
    /// </summary>
    static int LastValidStep;
    /// <summary>
    /// Takes the values 0, 1, 5, 7 and 10; Basisdatenermittlung stores a period only while this is
    /// 10.
    /// </summary>
    static int ValidStepBefore;
    static int Schritte;
    static int RulesOKSteps;
    static int ValidSteps;
    /// <summary>
    /// Rounded MaxLoad.avg that the stability count is measured against; Stabil counts consecutive
    /// valid steps that stay near it.
    /// </summary>
    static int AvgDefault;
    static int Stabil;

    static Daten MaxLoad;
    static Daten MinLoad;
    static Daten DiffLoad;
    static Daten Period;

    /// <summary>
    /// Maximum load passed to g_max_StartAutomatik; g_MAX_DetermineRuleNr derives its load
    /// threshold from it.
    /// </summary>
    static int Maximallast;
    #endregion

    #region Initialisierung


    /// <summary>
    /// Init clears the outputs, counters and histories, but savedRule, KMax, Maximalflexion, CLeg
    /// and the rule-timer fields keep their values from any earlier run.
    /// </summary>
    private static void Init()
    {
        // Ausgaben
        LoadMax = 128;
        LoadMin = 128;
        t_Period = 0;

        // Erste Rule initialisieren
        RuleNr = 1;
        NextRule[0] = 1;
        NextRule[1] = 1;
        NextRule[2] = 1;
        NextRule[3] = 1;

        // Ausgabe Initialisieren
        NeuerSchritt = false;

        // Variablen für Qualitätskriterien
        ValidStepBefore = 0;
        LastValidStep = 0;

        // Ausgabevariablen für Qualitätskriterien
        AvgDefault = 0;
        Stabil = 0;
        Schritte = 0;
        RulesOKSteps = 0;
        ValidSteps = 0;

        // Manupupulation der Daten
        MaxLoad.avg = 0.0;;
        MaxLoad.sigma = 0.0;
        MaxLoad.i = 0;
        MinLoad.avg = 0.0; ;
        MinLoad.sigma = 0.0;
        MinLoad.i = 0;
        DiffLoad.avg = 0.0; ;
        DiffLoad.sigma = 0.0;
        DiffLoad.i = 0;
        Period.avg = 0.0; ;
        Period.sigma = 0.0;
        Period.i = 0;

        // Initialize allocates fresh zeroed arrays, so the averaging loops see an empty history
        // until new values are written.
        MaxLoad.Initialize();
        MinLoad.Initialize();
        DiffLoad.Initialize();
        Period.Initialize();
    }
    #endregion

    #region Unterprogramme


    /// <summary>
    /// Averages the leading run of positive entries, stopping at the first value of 0 or below or
    /// after 50 entries. The sum is divided as integers, so the result is truncated: entries 3 and
    /// 4 give 7 / 2 = 3, not 3.5.
    /// </summary>
    private static double Mittelwert(ref int[] Data)
    {
        double m = 0;
        int j = 0;
        int i = 0;

        // Daten aus Datenfeld Data vorhanden?
        j = 0;
        i = 0;
        // Non-short-circuit & evaluates Data[i] even when i is 50; this stays in range only
        // because the arrays have 51 slots.
        while ((Data[i] > 0) & (i < NData))
        {
            j += Data[i];
                i++;
        }

        if (i > 0)
            m = j / i;
        else
            m = 0;

        return m;
    }


    /// <summary>
    /// Computes the population standard deviation (dividing by n, not n−1) over the same leading
    /// positive run that Mittelwert uses, around Mittelwert's truncated mean. For example, entries
    /// 2 and 4 give a mean of 3 and a sigma of 1.
    /// </summary>
    private static Statistik AvgSigma(ref int[] Data)
    {
        Statistik Result = new Statistik();
        int i = 0;
        double mw = 0;
        double s2 = 0;

        mw = Mittelwert(ref Data);

        s2 = 0;
        i = 0;
        while ((Data[i] > 0) & (i < NData))
        {
            s2 += Math.Pow(((double)Data[i]) - mw, 2);
            i++;
        }

        if (i > 0)
        {
            Result.avg = mw;
            Result.sigma = Math.Sqrt(s2 / i);
        }
        else
        {
            Result.avg = 0;
            Result.sigma = 0;
        }

        return Result;
    }

    /// <summary>
    /// Rule interpreter: it tries the candidates in NextRule in order and takes the first whose
    /// condition on CLeg holds. On success it replaces the successors with that rule's own, and it
    /// then advances the rule timer, which can force rule 1 as the only candidate after it expires.
    /// If no candidate matches, the slot-3 entry keeps RuleNr unchanged.
    /// </summary>
    public static void g_MAX_DetermineRuleNr()
    {
        
        int RuleNrtemp=0;
        bool check=false;
        
        int next1=0;
        int next2=0;
        int next3=0;
        int timer=0;
        int timeoutRule=0;

        bool foundValidRule = false;
        int i2 = 0;
        int to;

        foundValidRule = false;
        i2 = 0;
        NextRule[3] = RuleNr;

        // Load threshold at 70 % of the way from 128 to Maximallast; for example, Maximallast 200
        // gives 128 + 72 × 0.7 = 178.4, which rounds to 178.
        to = Convert.ToInt32(128 + ((double)Maximallast - 128) * 0.7);
        for (; (!foundValidRule) && (i2 < 4); i2++)
        {
            // Successor graph encoded in the cases: 1→2,6; 2→3,7; 3→4,5; 4→5,6; 5→6,1; 6→5; 7→3.
            switch (NextRule[i2])
            {
                // A 0 entry ends the candidate list: i2 becomes 2, the loop's i2++ makes it 3, and
                // only the current rule in slot 3 is still tried.
                case 0:
                    i2 = 2;
                    break;
                case 1:
                    RuleNrtemp = 1;
                    check = (CLeg.k < 56);
                    next1 = 2;
                    next2 = 6;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        // Only rule 7 sets a non-zero timer. An already running timer is not
                        // restarted when a timed rule matches again.
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }

                    break;
                case 2:
                    RuleNrtemp = 2;
                    check = ((CLeg.k < 20) && (CLeg.L > to) && (CLeg.kd < 130));
                    next1 = 3;
                    next2 = 7;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }
                    break;
                case 3:
                    RuleNrtemp = 3;
                    check = (CLeg.k > 20);
                    next1 = 4;
                    next2 = 5;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }
                    break;
                case 4:
                    RuleNrtemp = 4;
                    check = (CLeg.k > 20);
                    next1 = 5;
                    next2 = 6;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }
                    break;
                case 5:
                    RuleNrtemp = 5;
                    check = ((CLeg.k < 150) && (CLeg.kd < 129));
                    next1 = 6;
                    next2 = 1;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }
                    break;

                case 6:
                    RuleNrtemp = 6;
                    check = (CLeg.k > 150);
                    next1 = 5;
                    next2 = 0;
                    next3 = 0;
                    timer = 0;
                    timeoutRule = 0;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                        }
                    }
                    break;

                case 7:
                    RuleNrtemp = 7;
                    check = (CLeg.L < to);
                    //Es wird getestet ob die Last zu niedrig ist, um im betrachteten Kniewinkelbereich die andauernde Extension zu kompensieren.
                    //Dazu wird aber zum Test auf Standplatte nicht der sich auf Grund der durchdrückenden Extension einstellende Zehenfußwert
                    //betrachtet, sondern wird ein gedeckeltes Zehenfußwertsignal benutzt, welches im wesentlichen um den Bias des Zehenfußsignals
                    //des unbelasteten Unterschenkels schwankt.
                    next1 = 3;
                    next2 = 0;
                    next3 = 0;
                    // With SampleTime 20 the 260 ms timer expires on the 13th call that counts it,
                    // including the call that starts it, because the decrement below runs in the
                    // same call (260 − 13 × 20 = 0).
                    timer = 260;
                    timeoutRule = 1;
                    if (check)
                    {
                        foundValidRule = true;
                        RuleNr = RuleNrtemp;
                        NextRule[0] = next1;
                        NextRule[1] = next2;
                        NextRule[2] = next3;
                        if ((timer > 0) && (!RuleTimerActive))
                        {
                            RuleTimer = timer;
                            RuleTimerActive = true;
                            RuleTimeoutRule = timeoutRule;
                        }
                    }
                    break;
            }
        }

        if (RuleTimerActive)
        {
            RuleTimer = RuleTimer - SampleTime;
        }

        // After expiry, rule 1 (RuleTimeoutRule) becomes the only candidate besides staying in the
        // current rule, because slots 1 and 2 are set to 0.
        if (RuleTimerActive && RuleTimer <= 0)
        {
            RuleTimerActive = false;
            NextRule[0] = RuleTimeoutRule;
            NextRule[1] = 0;
            NextRule[2] = 0;
        }
    }


    /// <summary>
    /// Returns true only for the sample where rule 1 follows a run of 3s, then 4s, then 5s, with
    /// repeats allowed at each stage. Any other rule breaks the run and resets savedRule to 0. For
    /// example, rules 3, 3, 4, 5, 5, 1 return true on the last call, while 3, 4, 6 resets to 0.
    /// </summary>
    private static bool RuleAbfolgeOK(int Rule)
    {
        bool Result = false;
        Result = false;

        // A rule 2 followed directly by rule 1 discards the load extremes gathered so far by
        // resetting both to 128.
        if ((Rule == 1) && (savedRule == 2))
        {
            LoadMax = 128;
            LoadMin = 128;
            savedRule = 1;
        }

        if (Rule == 2) savedRule = 2;

        if (Rule == 3) savedRule = 3;

        // The three checks run one after another in the same call, but each transition only moves
        // to a state whose check accepts the same rule, so one sample advances the sequence by at
        // most one stage.
        if (savedRule == 3)
        {
            switch (Rule)
            {
                case 3:
                    break;
                case 4:
                    savedRule = 4;
                    break;
                default:
                    savedRule = 0;
                    break;
            }
        }

        if (savedRule == 4)
        {
            switch (Rule)
            {
                case 4:
                    break;
                case 5:
                    savedRule = 5;
                    break;
                default:
                    savedRule = 0;
                    break;
            }
        }

        if (savedRule == 5)
        {
            switch (Rule)
            {
                case 5:
                    break;
                case 1:
                    savedRule = 1;
                    Result = true;
                    RulesOKSteps++;
                    break;
                default:
                    savedRule = 0;
                    break;

            }
        }

        return Result;
    }


    /// <summary>
    /// Detects the end of a step from the knee value k, using 40 as the flexion threshold. While k
    /// stays above 40 and keeps rising, KMax follows it. At the first drop, KMax holds the peak,
    /// which is saved as Maximalflexion, and a step is counted. For example, k = 50, 70, 65 ends a
    /// step with Maximalflexion 70 at the 65 sample.
    /// </summary>
    private static void TrenneSchritt(ref int k)
    {
        int kEnd = 0;
        bool EndFound = false;

        kEnd = 40;

        if (k > kEnd)
        {
            EndFound = false;
            if (k >= KMax)
            {
                KMax = k;
                EndFound = true;
            }
            // The KMax < 255 test lets each flexion count only once: after the latch, later
            // samples above 40 are below 255 and are neither tracked nor counted.
            if (!EndFound && KMax < 255)
            {
                Maximalflexion = KMax;
                KMax = 255;
                NeuerSchritt = true;
                Schritte++;
                return;
            }
        }
        else
        {
            // Only k below 40 re-arms detection; k exactly 40 leaves KMax unchanged.
            if (k < kEnd)
            {
                KMax = 0;
            }
        }
        NeuerSchritt = false;
    }


    /// <summary>
    /// Tracks per-step load extremes and the step duration, and latches them at a step end. This
    /// relies on TrenneSchritt having already set NeuerSchritt in the same call.
    /// </summary>
    private static void Kennwertermittlung()
    {
        // Ermittlung der maximalen Belastung und
        // Ermittlung der minimalen Belastung

        if (CLeg.L > 140 && CLeg.L >= LoadMax)
        {
            LoadMax = CLeg.L;
        }

        if (CLeg.L < 125 && CLeg.L <= LoadMin)
        {
            LoadMin = CLeg.L;
        }

        // Periode hoch zählen, bis die Abrollung nicht beendet ist oder bis
        // zum Max-Wert von int
        if (t_Period < 30000)
        {
            // Each call counts as one SampleTime of 20 ms; for example, 50 calls between step ends
            // give a period of 1000 ms. The cap stops growth at 30000.
            t_Period = t_Period + SampleTime;
        }

        // Wenn ein neuer Schritt generiert wird die Maximalwerte der Charakteristiken
        // generieren und Zähler Neu starten
        if (NeuerSchritt)
        {
            MaxLoad.aktuell = LoadMax;
            LoadMax = 128;

            if (LoadMin > 0)
            {
                MinLoad.aktuell = LoadMin;
            }
            else
            {
                MinLoad.aktuell = 128;
            }

            LoadMin = 128;
            // Load swing of the step; for example, a maximum of 180 and a minimum of 100 give 80.
            DiffLoad.aktuell = MaxLoad.aktuell - MinLoad.aktuell;
            Period.aktuell = t_Period;
            t_Period = 0;
        }
    }


    /// <summary>
    /// Rates the step just latched. 100 marks a valid step that feeds the statistics, and every
    /// other value rejects it. Later checks override earlier ones, so the insufficient-flexion code
    /// 60 wins over all others. Maximalflexion is cleared, so the next rating needs a new step end.
    /// </summary>
    private static int TesteSchritt()
    {
        int Result = 0;

        // Until slot 25 of the MaxLoad history holds a positive value (about 26 stored steps),
        // every step passes the swing check unconditionally.
        if (MaxLoad.Data[25] > 0)
        {
            // The step passes if its swing lies strictly within one sigma of the mean; for
            // example, avg 80 and sigma 5 accept swings from 76 to 84.
            if (DiffLoad.aktuell > DiffLoad.avg - DiffLoad.sigma 
                && DiffLoad.aktuell < DiffLoad.avg + DiffLoad.sigma)
            {
                Result = 100;
            }
            else
            {
                Result = 10;
            }

            // Berg and Geschwindigkeit are fixed at 20, so the codes 20 and 40 are not produced
            // while those fields keep their initial value.
            if (Berg != 20)
            {
                Result = 20;
            }
        }
        else
        {
            Result = 100;
        }

        // A latched minimum above 125 means the load never fell below the 125 threshold during the
        // step, or the 128 reset value was kept.
        if (MinLoad.aktuell > 125)
        {
            Result = 30;
        }

        if (Period.Data[25] > 0)
        {
            if (Geschwindigkeit != 20)
            {
                Result = 40;
            }

// Debug! dürfte im Normalbetrieb nicht benutzt werden;
            if (LastValidStep > 5 * Period.avg
                && Math.Abs(MaxLoad.aktuell - MaxLoad.avg) > MaxLoad.sigma)
            {
                Result = NData;
            }
        }

        if (Maximalflexion < 40)
        {
            Result = 60;
        }

        // Clearing Maximalflexion makes any later rating without a new step end fall below 40 and
        // return 60.
        Maximalflexion = 0;
        return Result;
    }


    /// <summary>
    /// Advances a ring-buffer index through 0 to 50 and then wraps to 0; for example, 49 → 50 → 0.
    /// </summary>
    private static int Indexaktualisierung(int i)
    {
        if (i < NData)
        {
            i++;
        }
        else
        {
            i = 0;
        }
        return i;
    }



    /// <summary>
    /// Appends the latched values of a step rated 100 to the histories and refreshes their
    /// statistics. Period values are stored only in ValidStepBefore state 10 and only if they are
    /// plausible. ValidSteps is then incremented.
    /// </summary>
    private static void Basisdatenermittlung()
    {
        Statistik s = new Statistik();

// die durch die Maschine erkannte MaxBelastung wird im Datenfeld eingetragen, sofern noch Platz ist.
		MaxLoad.Data[MaxLoad.i] = MaxLoad.aktuell;
		// After slot 50 the index wraps to 0, so once the buffer is full the oldest entries are
		// overwritten.
		MaxLoad.i = Indexaktualisierung(MaxLoad.i);
		s = AvgSigma(ref MaxLoad.Data);
		MaxLoad.avg = s.avg;
		MaxLoad.sigma = s.sigma;

// die durch die Maschine erkannte Minimalbelastung wird im Datenfeld eingetragen, sofern noch Platz ist
		MinLoad.Data[MinLoad.i] = MinLoad.aktuell;
		MinLoad.i = Indexaktualisierung(MinLoad.i);
		s = AvgSigma(ref MinLoad.Data);
		MinLoad.avg = s.avg;
		MinLoad.sigma = s.sigma;

// die durch die Maschine erkannte Belastungsdifferenz wird im Datenfeld eingetragen, sofern noch plaatz ist.
		DiffLoad.Data[DiffLoad.i] = DiffLoad.aktuell;
		DiffLoad.i = Indexaktualisierung(DiffLoad.i);
		s = AvgSigma(ref DiffLoad.Data);
		DiffLoad.avg = s.avg;
		DiffLoad.sigma = s.sigma;

// die neg. Ableitung der Maximallast nach der Zeit (Abrollgeschwindigkeit)
// ist zur Charakterisierung der Funktion wichtig, da sich die Beschreibung
// während der valid-loop verschiebt.
		if (ValidStepBefore == 10)
		{
			// The first period must lie between 500 and 2000 ms; in this phase only the mean is
			// computed, and sigma stays 0.
			if (Period.avg == 0)
			{
				if ((Period.aktuell < 2000) && (Period.aktuell > 500))
				{
					Period.Data[Period.i] = Period.aktuell;
					Period.i = Indexaktualisierung(Period.i);
					Period.avg = Mittelwert(ref Period.Data);
				}
			}
			else
				if ((Period.aktuell > Period.avg * 0.8) && (Period.aktuell < Period.avg * 1.2))
				{
					// Later periods must lie within ±20 % of the mean; for example, avg 1000
					// accepts values from 801 to 1199.
					Period.Data[Period.i] = Period.aktuell;
					Period.i = Indexaktualisierung(Period.i);
					s = AvgSigma(ref Period.Data);
					Period.avg = s.avg;
					Period.sigma = s.sigma;
				}
		}
	
		ValidSteps++;
    }


    /// <summary>
    /// Unpacks the decoded frame into CLeg and publishes the outputs, so g_max_Hex2Dec must have
    /// filled CLegData for the sample before this runs. CLegData entries 0, 5 and 6 are not read
    /// here.
    /// </summary>
    public static void g_max_Datenuebernahme()
    {
        // C-Leg Datenparsing und -Weitergabe
        CLeg.Rule = CLegData[1];
        CLeg.k = CLegData[2];
        CLeg.L = CLegData[3];
        CLeg.kd = CLegData[4];
        CLeg.t_Cleg = CLegData[7];
		
		g_MAX_KNIE = CLeg.k;
		g_MAX_ZEHENfUSS = CLeg.L;

		// Stabil keeps counting past 10, so this value goes negative; for example, Stabil 12 gives
		// −2.
		g_MAX_STEPSsTILLrEQUIRED = max_fine_Steps - Stabil;
        if (ValidStepsChanged != null)
            ValidStepsChanged(g_MAX_STEPSsTILLrEQUIRED);
		
		g_MAX_AVERAGE = 0;
		// Requires at least 10 consecutive stable valid steps and a positive AvgDefault; until
		// then the published average is 0.
		if (AvgDefault > 0 && Stabil > 9)
		{
			g_MAX_AVERAGE = AvgDefault;
            if (CalcFinished != null)
                CalcFinished(g_MAX_AVERAGE);
		}
    }


    /// <summary>
    /// Counts consecutive valid steps in which the rounded MaxLoad average stays close to
    /// AvgDefault. The tolerance is ±1 until five steps are counted and ±2 after that. A larger
    /// jump re-anchors AvgDefault and restarts the count. Convert.ToInt16 rounds half to even, so
    /// 180.5 becomes 180.
    /// </summary>
    private static void Stabilität()
    {
        if (Stabil < 5)
        {
            // Example: AvgDefault 180 and avg 181.4 round to 181, a difference of 1, so Stabil
            // increases; avg 182.6 rounds to 183 and restarts the count with AvgDefault 183.
            if (Math.Abs(AvgDefault - Convert.ToInt16(MaxLoad.avg)) <= 1)
            {
                Stabil = Stabil + 1;
            }
            else
            {
                Stabil = 0;
                AvgDefault = Convert.ToInt16(MaxLoad.avg);
            }
        }
        else
        {
            if (Math.Abs(AvgDefault - Convert.ToInt16(MaxLoad.avg)) <= 2)
            {
                Stabil = Stabil + 1;
            }
            else
            {
                Stabil = 0;
                AvgDefault = Convert.ToInt16(MaxLoad.avg);
            }
        }
    }
    #endregion

    /// <summary>
    /// Per-sample analysis, meant to run after g_max_Datenuebernahme has filled CLeg. Step
    /// detection must precede Kennwertermittlung because that method reads the NeuerSchritt pulse.
    /// A step is rated only when RuleAbfolgeOK completes a sequence; otherwise Status stays 0 and
    /// the step counts as not valid.
    /// </summary>
    public static void g_max_Schrittanalyse()
    {
        int Status=0;
        int Rule=0;

        TrenneSchritt(ref CLeg.k);
        Kennwertermittlung();

        if (g_MAX_RuleInterpreter)
        {
            Rule = RuleNr;
        }
        else
        {
            Rule = CLeg.Rule;
        }

        if (RuleAbfolgeOK(Rule))
        {
            Status = TesteSchritt();
        }

        // Step qualification states: 0 waits for any step end, 1 waits for a valid rating, 5 waits
        // for the next step end, 7 waits for a valid rating, and 10 lasts one call before
        // returning to 5.
        switch (ValidStepBefore)
        {
            case 0:
                if (NeuerSchritt)
                {
                    ValidStepBefore = 1;
                }
                break;
            case 1:
                if (Status == 100)
                {
                    ValidStepBefore = 5;
                }
                break;
            case 5:
                if (NeuerSchritt)
                {
                    ValidStepBefore = 7;
                }
                break;
            // Both tests run in state 7, and a step end in the same call overrides a valid rating,
            // sending the state back to 1.
            case 7:
                if (Status == 100)
                {
                    ValidStepBefore = 10;
                }
                if (NeuerSchritt)
                {
                    ValidStepBefore = 1;
                }
                break;
            case 10:
                ValidStepBefore = 5;
                break;
            default:
                ValidStepBefore = 0;
                break;
        }

        if (Status == 100)
        {
            Basisdatenermittlung();
            Stabilität();
        }

        if (Status == 100)
        {
            LastValidStep = 0;
        }
        else
        {
            // Counted in SampleTime units per call, capped at 30000, like t_Period.
            if (LastValidStep < 30000)
            {
                LastValidStep = LastValidStep + SampleTime;
            }
        }
    }


    /// <summary>
    /// Must run before the per-sample calls: it resets the analysis through Init and sets the
    /// maximum load that the rule threshold is scaled from.
    /// </summary>
    public static void g_max_StartAutomatik(int maxLastOrig)
    {
        Init();
        Maximallast = maxLastOrig;
    }


    /// <summary>
    /// Decodes the first 16 characters as 8 two-digit hex bytes into CLegData[0..7], high nibble
    /// first. Only '0'–'9' and uppercase 'A'–'F' are recognised, and a string shorter than 16
    /// characters throws IndexOutOfRangeException.
    /// </summary>
    public static void g_max_Hex2Dec(string Data)
    {
        int temp = 0;
        int marke = 0;

        for (int i = 0; i < 16; i++)
        {
            if (i % 2 == 0) //gerade i
            {
                if (Data[i] >= 'A' & Data[i] <= 'F')
                {
                    // Subtracting 55 maps 'A' (65) to 10 through 'F' (70) to 15; for example, "1F"
                    // gives 16 × 1 + 15 = 31.
                    temp = 16 * (Convert.ToInt32(Data[i]) - 55);
                }

                if (Data[i] >= '0' & Data[i] <= '9')
                {
                        temp=16*(Convert.ToInt32(Data[i])-48);
                }
            }

            if (i % 2 == 1)
            {
// ungerade i

                if (Data[i] >= 'A' && Data[i] <= 'F')
                {
                    temp = temp + Convert.ToInt32(Data[i]) - 55;
                }
                if (Data[i] >= '0' && Data[i] <= '9')
                {
                    temp = temp + Convert.ToInt32(Data[i]) - 48;
                }

                // For odd i, (i − 1) / 2 is the byte index: characters 0 and 1 go to CLegData[0],
                // and characters 14 and 15 go to CLegData[7].
                marke = (i - 1) / 2;
                CLegData[marke] = temp;
            }
        }
    }
}
