/// <summary>
/// A path object that can rebuild itself, fully or not, through Build.
/// </summary>
public interface Ferr2D_IPath{
	void Build(bool aFullRebuild);
}
