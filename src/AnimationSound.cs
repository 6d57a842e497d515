/// <summary>
/// Forwards each call to the given SoundEffect or SoundGroup, playing it plainly or, in the 3D
/// variants, at this object's current position.
/// </summary>
public class AnimationSound : UnityEngine.MonoBehaviour
{
	public void PlaySoundEffect(SoundEffect effect)
	{
		effect.Play();
	}
	public void PlaySoundEffect3D(SoundEffect effect)
	{
		effect.Play3D(transform.position);
	}
	public void PlaySoundGroup(SoundGroup soundGroup)
	{
		soundGroup.Play();
	}
	public void PlaySoundGroup3D(SoundGroup soundGroup)
	{
		soundGroup.Play3D(transform.position);
	}
}
