// Stand-in for the VibrationManager store asset: this machine has no vibrator.
public class VibrationManager
{
    public static bool HasVibrator() { return false; }

    public static void Vibrate(int milliseconds) { }
}
