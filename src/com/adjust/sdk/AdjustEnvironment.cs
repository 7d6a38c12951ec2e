/*
 * Names the two environments, Sandbox and Production, that a setting can choose.
 */
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
