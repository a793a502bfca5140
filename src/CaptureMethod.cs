/// <summary>
/// Six named capture choices, three kinds each in two variants.
/// </summary>
public enum CaptureMethod
{
    AppCapture_Asynch,
    AppCapture_Synch            ,
    ReadPixels_Asynch,
    ReadPixels_Synch,
    RenderToTex_Asynch,
    RenderToTex_Synch,
}
