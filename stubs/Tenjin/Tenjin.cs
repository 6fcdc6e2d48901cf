// Stand-in for the Tenjin attribution SDK: hands out the one BaseTenjin that logs the calls.
public class Tenjin
{
	private static BaseTenjin instance;

	public static BaseTenjin getInstance(string apiKey) {
		if (instance == null) {
			instance = new BaseTenjin();
		}
		return instance;
	}
}
