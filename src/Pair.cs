/// <summary>
/// An int pair held by value, with both fields set in its constructor.
/// </summary>
public struct Pair
{
	public int first;
	public int second;

	public Pair(int first, int second)
	{
		this.first = first;
		this.second = second;
	}
}
