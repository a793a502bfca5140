/// <summary>
/// Returns the System.Type of the Callback delegate whose generic arity matches the method's type
/// arguments, from none up to three.
/// </summary>
public static class CallbackHelper
{
    public static System.Type getCallbackType()
    {
        return typeof(Callback);
    }
        
    public static System.Type getCallbackType<T>()
    {
        return typeof(Callback<T>);   
    }
    
    public static System.Type getCallbackType<T, U>()
    {
        return typeof(Callback<T, U>);   
    }
    
    public static System.Type getCallbackType<T, U, V>()
    {
        return typeof(Callback<T, U, V>);   
    }
}
