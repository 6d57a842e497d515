/// <summary>
/// Animation events call these by name, so renaming one breaks those calls.
/// </summary>
public class AnimationSound : UnityEngine.MonoBehaviour
{
	// Methods
	public void PlaySoundEffect(SoundEffect effect)
	{
	}
	public void PlaySoundEffect3D(SoundEffect effect)
	{
	}
	public void PlaySoundGroup(SoundGroup soundGroup)
	{
	}
	public void PlaySoundGroup3D(SoundGroup soundGroup)
	{
	}
}
