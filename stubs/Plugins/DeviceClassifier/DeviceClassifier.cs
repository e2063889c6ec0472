// Stand-in for DeviceClassifier (device year classification plugin): this headless device has no
// hardware model to look up, so it always falls in one bucket, the 2008 year.
public static class DeviceClassifier {
    public enum EYear { Y2008 = 2008 }
    public enum EFlag { All }

    public static EYear Categorize(EFlag flags) { return EYear.Y2008; }
}
