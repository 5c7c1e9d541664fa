namespace WISEStudio
{
    /// <summary>
    /// State of the map on the monitor page: Total is the number of objects in it (GScenario.AddGObject
    /// counts them, opening a map file adds its objects), the slots 0 to Total - 1 of
    /// GScenario.GObjects that a saved map holds; ShowX and ShowY are the map's view origin,
    /// handed to GScenario.SetTotalObj.
    /// </summary>
    public class Obj
    {
        public static int Total;
        public static int ShowX;
        public static int ShowY;
    }
}
