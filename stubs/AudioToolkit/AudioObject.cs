// Stand-in for the Audio Toolkit (ClockStone): the handle of one sound that AudioController "plays" (no sound is made).
public class AudioObject
{
	public readonly string audioID;

	public AudioObject(string audioID) {
		this.audioID = audioID;
	}

	public void Stop() {
		AudioController.Stop(this);
	}
}
