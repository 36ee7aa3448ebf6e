/*
 * Thrown when a file would be written over an existing one without being asked to
 * (ParserUtil.save without force).
 */
using System;

public class FileExistsException : Exception
{
	public FileExistsException(string message) : base(message)
	{
	}
}
