namespace Qualetec.DorlaBex.Repository
{
	/// I am a IDNumberGenerator - I generate various IDs
	public interface INumberGenerator<T>
	{
		// allow calle to request next number for specified key
		T NextNumber(string key);
	}
}
