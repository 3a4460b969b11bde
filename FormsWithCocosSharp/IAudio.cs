/*
 * Declares the audio calls a platform supplies: play, stop or restart a named file.
 */
namespace FormsWithCocosSharp
{
	public interface IAudio
	{
		void PlayAudioFile(string fileName);
		void StopAudioFile();
		void restart(string fileName);
	}
}
