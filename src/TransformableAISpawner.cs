/// <summary>
/// The spawner of enemies that transform too; it aims them as AISpawner does.
/// </summary>
public class TransformableAISpawner : AISpawner
{
}
