/// <summary>
/// A sprite sheet that also starts playing when its animation is changed, so a sheet held still
/// (playOnStart off) comes alive on SetAnimation.
/// </summary>
public class AnimateTiledTextureAdvanced : AnimateTiledTexture
{
	public override void SetAnimation(string inName)
	{
		base.SetAnimation(inName);
		Play();
	}
}
