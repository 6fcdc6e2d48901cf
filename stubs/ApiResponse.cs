// Stand-in for the game's server client (the game's server can't be reached): the answer to an ApiRequest.
public class ApiResponse
{
	public bool success;

	/// <summary>
	/// The body the server sent back; the stand-in server has nothing to send (no newer config).
	/// </summary>
	public string text;

	public ApiResponse(bool success) {
		this.success = success;
	}
}
