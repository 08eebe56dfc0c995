/*
 * Reports used memory on Android. The first call creates a Java object from the plugin class, then
 * calls its static getUsedMemorySize, and the result is integer-divided by 1024.
 */
using UnityEngine;
using UnityEngine.UI;

public static class MemoryChecker
{
    private static AndroidJavaObject plugin;

    static MemoryChecker()
    {   
    }
    
    private static long GetUsedMemorySize_()
    {
        if (plugin == null) {
            plugin = new AndroidJavaObject( "codes.grimoire.memorychecker.MemInfo" );
        }
        return ( plugin.CallStatic<long> ( "getUsedMemorySize" ) );
    }
    
    public static long UsedMemorySize()
    {
        long rawValue = GetUsedMemorySize_();
        return ( rawValue / 1024 );
    }
    
}
