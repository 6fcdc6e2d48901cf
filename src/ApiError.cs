/// <summary>
/// Names the kinds of outcome an API request can end in, including None.
/// </summary>
public enum ApiError
{
	WwwError,
	InvalidResponse,
	MissingField,
	NotFound,
	EmptyResult,
	Unknown,
	None,
	ForceAppUpgrade,
	Timeout
}
