// A stand-in for the car-controller package's controller: only the flag that GameGUI sets.
public class RCCCarControllerV2
{
    public static bool showMobileControllerChangerButtons;
}
