/*
 * Runs a per-level stopwatch for a character driven by a CharacterController. When it touches an
 * object tagged Finish, it freezes the time, keeps a per-level best in PlayerPrefs for the levels
 * it lists, and passes that time to GameCenterBinding.reportScore. Awake records the scene index,
 * Start caches the label, Update advances timer and builds the minutes and seconds text, and
 * FixedUpdate copies that text into the label. canCount is the shared switch: while it is true the
 * clock runs and the label shows mm:ss, and once the finish handler clears it the label shows
 * endTime. The finish handler then waits four seconds before activating timerUI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Timer_Score : MonoBehaviour
{
	/// <summary>
	/// timer is in seconds; the finish time taken from it is rounded to hundredths.
	/// </summary>
	public float timer;
    private float startTime;
    /// <summary>
    /// Finish time in seconds, written once per run by the finish handler. After counting stops,
    /// FixedUpdate puts it in the label as a plain number rather than mm:ss.
    /// </summary>
    public float endTime;
    /// <summary>
    /// Run switch read by every method. Update advances timer only while it is true, FixedUpdate
    /// picks the label format from it, and the finish handler requires it and clears it. This class
    /// only ever clears it, so one component instance times a single run.
    /// </summary>
    public bool canCount = true;
    /// <summary>
    /// Object holding the on-screen label. Start reads its UILabel, so it must be assigned and
    /// carry one; otherwise timeGUIVar is null and the label writes in FixedUpdate throw.
    /// </summary>
    public GameObject timeGUI;
    /// <summary>
    /// Best time read back from PlayerPrefs for the current level. The finish handler compares it
    /// with endTime to decide whether to overwrite the stored value.
    /// </summary>
    public float currentBestTime;
    /// <summary>
    /// Activated by the finish handler four seconds after a finish on a listed level. This class
    /// never hides it again.
    /// </summary>
    public GameObject timerUI;

    /// <summary>
    /// Scene build index captured once in Awake. The finish handler's switch keys on it, so a case
    /// number must match the level's position in the build settings.
    /// </summary>
    public int loadedLevel;
    public int timerInt;
	/// <summary>
	/// Working values for the mm:ss text. Update fills minString and secString every frame and
	/// FixedUpdate only reads them, so the label can show the previous frame's value.
	/// </summary>
	private float minutes;
    private float seconds;
    private string minString;
    private string secString;
    /// <summary>
    /// Label component found once in Start, so FixedUpdate does not look it up on every physics
    /// step.
    /// </summary>
    public UILabel timeGUIVar;

    public void Awake()
    {
        // Application.loadedLevel gives the build index of the scene loaded when this component
        // wakes. It is not read again, so the value stays fixed for this object's life.
        loadedLevel = Application.loadedLevel;
    }

	// Use this for initialization
    public void Start()
    {
        // The as cast yields null instead of throwing when timeGUI has no UILabel. Start runs
        // before this script's first Update and FixedUpdate, so the field is set before the label
        // is written.
        timeGUIVar = timeGUI.GetComponent(typeof(UILabel)) as UILabel;
    }
	
	// Update is called once per frame
    public void Update()
    {
        
        // After a finish, the else branch keeps timer at zero on every frame, so minString and
        // secString then both read "00".
        if(canCount)
        {
            // Time.deltaTime is scaled by Time.timeScale, so the total is game time rather than
            // wall-clock time, and setting timeScale to 0 freezes the clock.
            timer += Time.deltaTime;
            
        }
        else
        timer = 0;

        // Mathf.Round sends an exact .5 to the even neighbour, so 0.5 s shows as 00:00 and 1.5 s
        // as 00:02. Minutes come from the same rounded total: 59.5 rounds to 60 and gives 1
        // minute, which keeps the two parts consistent.
        minutes = Mathf.Floor(Mathf.Round(timer) / 60);
        // Both parts use the time rounded to whole seconds. For example, 125.37 gives 125 % 60 = 5,
        // so the label reads "02:05", and 119.6 reads "02:00" rather than "01:60".
        seconds = (Mathf.Round(timer) % 60);

        // The "00" format pads to at least two digits but does not cap them. At 100 minutes or
        // more the text has three digits, so 6000 s gives "100:00".
        minString = minutes.ToString("00");
        secString = seconds.ToString("00");

    }

    /// <summary>
    /// FixedUpdate runs on the physics step, which can fire zero or several times per rendered
    /// frame. It only copies text prepared by Update, so extra steps rewrite the same value.
    /// </summary>
    public void FixedUpdate()
    {
        if (canCount)
        {
            // Joins the cached parts, so "02" and "05" give "02:05".
            timeGUIVar.text = minString + ":" + secString;
        }
        else
        {
            // Concatenating with an empty string turns endTime into text with default float
            // formatting. So 12.35 shows as "12.35" and a whole 12 shows as "12".
            timeGUIVar.text = string.Empty + endTime;
        }
        



    }

    /// <summary>
    /// Unity runs this as a coroutine for every controller contact; only the first Finish contact
    /// while the stopwatch runs ends the run. Only the levels listed in the switch store a
    /// time or show the results panel from here; any other loadedLevel just hides the stopwatch and
    /// stops it.
    /// </summary>
    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // The tag comparison with == is exact and case-sensitive. The canCount check also makes
        // contacts that arrive during the four-second wait below skip the whole block.
        if (hit.gameObject.tag == "Finish" && canCount)
        {
            // The stopwatch label object is deactivated first. FixedUpdate keeps writing endTime
            // into its label, but that object is no longer active.
            NGUITools.SetActive(timeGUI,false);
            // endTime must be copied before canCount is cleared, because once counting stops
            // Update resets timer to 0 every frame and the finish time would be lost.
            // The finish time is rounded to hundredths. For example, 12.3467 becomes 12.35. The
            // stored and reported times therefore never carry more than two decimals.
            endTime = Mathf.Round(timer*100)/100;
            // Clearing the flag here, before the first yield, is what blocks re-entry while this
            // coroutine is still waiting.
            canCount = false;
            // Each listed case maps one build index to its own PlayerPrefs key and score name, and
            // every case runs the same steps. A new timed level needs a copied case with both
            // strings changed.
            switch (loadedLevel)
            {
                case 4:
                    // No best is stored yet for this key, so this time is saved and reported
                    // without a comparison.
                    if (!PlayerPrefs.HasKey("Time2"))
                    {
                        PlayerPrefs.SetFloat("Time2", endTime);
                        PlayerPrefs.Save();
                        // reportScore receives endTime cast to long, which drops the fraction
                        // toward zero. So 14.87 s is reported as 14 while PlayerPrefs keeps 14.87.
                        GameCenterBinding.reportScore((long)endTime,"Level1.2Mac");
                    }
                    else
                    {
                        // A best is already stored, so it is loaded for the comparison below.
                        currentBestTime = PlayerPrefs.GetFloat("Time2");

                    }
                    // Lower is better, and the stored time is replaced only when endTime is
                    // strictly smaller. A stored 15.2 with an endTime of 14.87 is overwritten and
                    // reported, while an endTime of 15.2 leaves it unchanged.
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time2", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.2Mac");
                    }
                    // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the wait never
                    // ends. If this object is disabled or destroyed first, the coroutine stops and
                    // timerUI stays inactive.
                    yield return new WaitForSeconds(4);
                    // Activates timerUI once the delay has passed, and break then ends the
                    // coroutine.
                    NGUITools.SetActive(timerUI, true);
                    break;


                // Build index 5 stores under "Time3" and follows the same steps as case 4.
                case 5:
                    if (!PlayerPrefs.HasKey("Time3"))
                    {
                        PlayerPrefs.SetFloat("Time3", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.3Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time3");

                    }
                    // This comparison runs whether or not the key existed before this finish,
                    // using whatever currentBestTime holds at this point.
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time3", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.3Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 6 stores under "Time4".
                case 6:
                    if (!PlayerPrefs.HasKey("Time4"))
                    {
                        PlayerPrefs.SetFloat("Time4", endTime);
                        // Save writes PlayerPrefs to storage at once, so a new best is kept even
                        // if the app closes straight after the finish.
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time4");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time4", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 8 stores under "Time6". Index 7 has no case of its own.
                case 8:
                    if (!PlayerPrefs.HasKey("Time6"))
                    {
                        PlayerPrefs.SetFloat("Time6", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.6Mac");
                    }
                    else
                    {
                        // HasKey has just confirmed the key, so GetFloat returns the stored best
                        // rather than its default.
                        currentBestTime = PlayerPrefs.GetFloat("Time6");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time6", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.6Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 10 stores under "Time8".
                case 10:
                    if (!PlayerPrefs.HasKey("Time8"))
                    {
                        PlayerPrefs.SetFloat("Time8", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.8Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time8");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time8", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.8Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 11 stores under "Time9".
                case 11:
                    if (!PlayerPrefs.HasKey("Time9"))
                    {
                        PlayerPrefs.SetFloat("Time9", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.9Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time9");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time9", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level1.9Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // From build index 15 on, the gap between the index and the key number grows (15
                // uses "Time11"). A key therefore cannot be computed from loadedLevel and must be
                // read from its case.
                case 15:
                    if (!PlayerPrefs.HasKey("Time11"))
                    {
                        PlayerPrefs.SetFloat("Time11", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.2Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time11");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time11", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.2Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 17 stores under "Time13".
                case 17:
                    if (!PlayerPrefs.HasKey("Time13"))
                    {
                        PlayerPrefs.SetFloat("Time13", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time13");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time13", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 21 stores under "Time17".
                case 21:
                    if (!PlayerPrefs.HasKey("Time17"))
                    {
                        PlayerPrefs.SetFloat("Time17", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.8Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time17");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time17", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.8Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 22 stores under "Time18".
                case 22:
                    if (!PlayerPrefs.HasKey("Time18"))
                    {
                        PlayerPrefs.SetFloat("Time18", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.9Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time18");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time18", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level2.9Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 28 stores under "Time22".
                case 28:
                    if (!PlayerPrefs.HasKey("Time22"))
                    {
                        PlayerPrefs.SetFloat("Time22", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time22");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time22", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 29 stores under "Time23".
                case 29:
                    if (!PlayerPrefs.HasKey("Time23"))
                    {
                        PlayerPrefs.SetFloat("Time23", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.5Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time23");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time23", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.5Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 33 stores under "Time27".
                case 33:
                    if (!PlayerPrefs.HasKey("Time27"))
                    {
                        PlayerPrefs.SetFloat("Time27", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.9Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time27");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time27", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level3.9Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 38 stores under "Time30".
                case 38:
                    if (!PlayerPrefs.HasKey("Time30"))
                    {
                        PlayerPrefs.SetFloat("Time30", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.3Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time30");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time30", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.3Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 39 stores under "Time31".
                case 39:
                    if (!PlayerPrefs.HasKey("Time31"))
                    {
                        PlayerPrefs.SetFloat("Time31", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time31");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time31", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 41 stores under "Time33".
                case 41:
                    if (!PlayerPrefs.HasKey("Time33"))
                    {
                        PlayerPrefs.SetFloat("Time33", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.6Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time33");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time33", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.6Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 42 stores under "Time34".
                case 42:
                    if (!PlayerPrefs.HasKey("Time34"))
                    {
                        PlayerPrefs.SetFloat("Time34", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.7Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time34");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time34", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level4.7Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 49 stores under "Time39".
                case 49:
                    if (!PlayerPrefs.HasKey("Time39"))
                    {
                        PlayerPrefs.SetFloat("Time39", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.3Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time39");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time39", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.3Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 50 stores under "Time40".
                case 50:
                    if (!PlayerPrefs.HasKey("Time40"))
                    {
                        PlayerPrefs.SetFloat("Time40", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time40");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time40", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 54 stores under "Time44".
                case 54:
                    if (!PlayerPrefs.HasKey("Time44"))
                    {
                        PlayerPrefs.SetFloat("Time44", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.8Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time44");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time44", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "Level5.8Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 58 stores under "Time46". Cases 58 to 62 pass score names of another
                // form than the earlier cases, but only the strings differ.
                case 58:
                    if (!PlayerPrefs.HasKey("Time46"))
                    {
                        PlayerPrefs.SetFloat("Time46", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime1Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time46");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time46", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime1Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 59 stores under "Time47".
                case 59:
                    if (!PlayerPrefs.HasKey("Time47"))
                    {
                        PlayerPrefs.SetFloat("Time47", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime2Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time47");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time47", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime2Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 60 stores under "Time48".
                case 60:
                    if (!PlayerPrefs.HasKey("Time48"))
                    {
                        PlayerPrefs.SetFloat("Time48", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime3Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time48");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time48", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime3Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 61 stores under "Time49".
                case 61:
                    if (!PlayerPrefs.HasKey("Time49"))
                    {
                        PlayerPrefs.SetFloat("Time49", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime4Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time49");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time49", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime4Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    break;

                // Build index 62 stores under "Time50" and is the last case listed.
                case 62:
                    if (!PlayerPrefs.HasKey("Time50"))
                    {
                        PlayerPrefs.SetFloat("Time50", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime5Mac");
                    }
                    else
                    {
                        currentBestTime = PlayerPrefs.GetFloat("Time50");

                    }
                    if (currentBestTime > endTime)
                    {
                        PlayerPrefs.SetFloat("Time50", endTime);
                        PlayerPrefs.Save();
                        GameCenterBinding.reportScore((long)endTime, "BonusTime5Mac");
                    }
                    yield return new WaitForSeconds(4);
                    NGUITools.SetActive(timerUI, true);
                    // After this case the coroutine ends, and Update keeps timer at zero from then
                    // on.
                    break;
            }
        }
    }
}
