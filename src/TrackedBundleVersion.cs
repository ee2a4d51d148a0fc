/*
 * Holds fixed build records, each a label and an integer, plus a history list that the constructor
 * fills in order and ends with the current record.
 */
using UnityEngine;

public class TrackedBundleVersion
{
    public static readonly string bundleIdentifier = "com.telbetor.rotator";

    /// <summary>
    /// The integer passed with each label rises in the order the records are declared and added.
    /// </summary>
    public static readonly TrackedBundleVersionInfo Version_1_0_build_3 = new TrackedBundleVersionInfo("1.0 build 3", 0);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_4 = new TrackedBundleVersionInfo("1.0 build 4", 1);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_5 = new TrackedBundleVersionInfo("1.0 build 5", 2);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_6 = new TrackedBundleVersionInfo("1.0 build 6", 3);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_23 = new TrackedBundleVersionInfo("1.0 build 23", 4);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_24 = new TrackedBundleVersionInfo("1.0 build 24", 5);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_25 = new TrackedBundleVersionInfo("1.0 build 25", 6);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_26 = new TrackedBundleVersionInfo("1.0 build 26", 7);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_27 = new TrackedBundleVersionInfo("1.0 build 27", 8);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_28 = new TrackedBundleVersionInfo("1.0 build 28", 9);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_29 = new TrackedBundleVersionInfo("1.0 build 29", 10);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_30 = new TrackedBundleVersionInfo("1.0 build 30", 11);
    public static readonly TrackedBundleVersionInfo Version_1_0_build_31 = new TrackedBundleVersionInfo("1.0 build 31", 13);
    public static readonly TrackedBundleVersionInfo Version_1_1_build_32 = new TrackedBundleVersionInfo("1.1 build 32", 14);
    
    /// <summary>
    /// This is an untyped ArrayList, so readers must cast each element back to
    /// TrackedBundleVersionInfo.
    /// </summary>
    public System.Collections.ArrayList history = new System.Collections.ArrayList();

    /// <summary>
    /// This is a separate instance built with the same label and number as Version_1_1_build_32;
    /// history receives this object, not that static field.
    /// </summary>
    public TrackedBundleVersionInfo current = new TrackedBundleVersionInfo("1.1 build 32", 14);

    /// <summary>
    /// Appends the static records oldest first, so index 0 holds build 3's record and the last
    /// index holds current; each new instance gets its own list of fourteen entries.
    /// </summary>
    public TrackedBundleVersion()
    {
        history.Add(Version_1_0_build_3);
        history.Add(Version_1_0_build_4);
        history.Add(Version_1_0_build_5);
        history.Add(Version_1_0_build_6);
        history.Add(Version_1_0_build_23);
        history.Add(Version_1_0_build_24);
        history.Add(Version_1_0_build_25);
        history.Add(Version_1_0_build_26);
        history.Add(Version_1_0_build_27);
        history.Add(Version_1_0_build_28);
        history.Add(Version_1_0_build_29);
        history.Add(Version_1_0_build_30);
        history.Add(Version_1_0_build_31);
        // Adding current last makes the final history element the same reference as the current
        // field.
        history.Add(current);
    }
}
