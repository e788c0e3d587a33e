using System.IO;

/// <summary>
/// A level object whose state LevelManager saves when the level starts and restores when it resets.
/// Restore must read exactly what Save wrote, in the same order.
/// </summary>
public interface IResettable
{
	void SaveObjectState(BinaryWriter writer);
	void RestoreObjectState(BinaryReader reader);
}
