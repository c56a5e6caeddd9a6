/// <summary>
/// Base of every event. Each event holds the public fields that its handlers read.
/// </summary>
public class GameEvent
{
}
