// Stand-in for Unity's Java player class (com.unity3d.player.UnityPlayer): UnitySendMessage, through which the
// game's Java side answers its C# callers; the message reaches the named GameObject at the start of the next frame.
namespace UnityEngine.Android
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.PostMessage(gameObjectName, methodName, message);
        }
    }
}
