namespace GarroZo.Base
{
    /// <summary>
    /// The operator's function rights map as the login reply carries it (userQXMap).
    /// </summary>
    public class FunctionsRight
    {
    }
}
