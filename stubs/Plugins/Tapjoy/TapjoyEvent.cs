// Stand-in for the Tapjoy Unity plug-in (an ad service: offer wall and events).
// The game only names TapjoyEvent, in its interface ITapjoyEvent (003_Assets/src/Shared/Docs/ITapjoy.cs),
// which nothing implements or calls: no event is ever sent, so nothing is shown and nothing granted.
public class TapjoyEvent
{
}
