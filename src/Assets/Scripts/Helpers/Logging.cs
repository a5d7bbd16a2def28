/*
 * Log takes a message and discards it; its body is empty.
 */
namespace Assets.Scripts.Helpers
{
    public class Logging
    {
        public static void Log(string message)
        {
      
        }
    }
}
