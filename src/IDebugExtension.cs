/// <summary>
/// Implicitly controls the output of information in the console depending on the implementation of this interface in inheritance
/// </summary>
public interface IDebugExtension
{
    /// <summary>
    /// For ease of debugging, you can define a prefix for debug output
    /// </summary>
    string DebugPrefix { get; }

    /// <summary>
    /// Flag indicating debug output to the console
    /// </summary>
    bool ShowDebugLog { get; }

}
