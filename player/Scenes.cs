// The scenes the player can load: scene name -> the project scripts on the scene's root object,
// as the scene scripts' GetComponent calls imply. Order = AddComponent order (each Awake runs at once),
// so the components a script looks up in its Awake come before it.
using System;
using System.Collections.Generic;

namespace Numer0n.Player
{
    public static class Scenes
    {
        public static readonly Dictionary<string, Type[]> Table = new Dictionary<string, Type[]>
        {
            { "Login", new[] { typeof(SceneChanger), typeof(Numer0nSetting), typeof(MessageBox), typeof(UserStatusChange), typeof(LoginScript) } },
        };
    }
}
