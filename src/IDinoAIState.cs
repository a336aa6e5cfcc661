/// <summary>
/// Marks a class as one of the dino AI states.
/// </summary>
public interface IDinoAIState
{
}
