namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Defines a method to encrypt outgoing data and decryptincoming data.
	/// The process  must be symmetric, i.e. we must encrypt and decrypt with the same
	/// symmetric key.
	/// </summary>
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
