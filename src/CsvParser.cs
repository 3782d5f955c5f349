/*
 * Splits CSV text into field strings in two stages: StreamTokenizer reads lines and cuts them into
 * Value, Quote and Comma tokens, and CsvParser walks those tokens with an in-quote flag, ending a
 * field at each comma outside quotes. Both are lazy iterators, so the reader is consumed only as
 * fields are requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class Token
{
	public Token(TokenType type, string value)
	{
		Value = value;
		Type = type;
	}

	public string Value { get; private set; }
	public TokenType Type { get; private set; }
}

public class StreamTokenizer : IEnumerable<Token>
{
	TextReader _reader;

	public StreamTokenizer(TextReader reader)
	{
		_reader = reader;
	}

	public IEnumerator<Token> GetEnumerator()
	{
		StringBuilder builder = new StringBuilder();
		string line;
		bool firstLine = true;

		while ((line = _reader.ReadLine()) != null)
		{
			// The line break before each later line ends a field as a comma does; inside quotes it
			// is kept as a line break.
			foreach (char c in firstLine ? line : "\n" + line)
			{
				switch (c)
				{
					case '\"':
					// Single and double quotes are treated alike, and each one becomes its own
					// token.
					case '\'':
						{
							// Text collected so far is flushed first so it stays ahead of the
							// quote or comma in token order.
							if (builder.Length > 0)
							{
								yield return new Token(TokenType.Value, builder.ToString());
								builder.Length = 0;
							}

							yield return new Token(TokenType.Quote, c.ToString());
						}
						break;
					case '\n':
					case ',':
						{
							if (builder.Length > 0)
							{
								yield return new Token(TokenType.Value, builder.ToString());
								builder.Length = 0;
							}

							yield return new Token(TokenType.Comma, c.ToString());
						}
						break;
					default:
						{
							builder.Append(c);
						}
						break;
				}
			}

			firstLine = false;
		}

		if (builder.Length > 0)
		{
			yield return new Token(TokenType.Value, builder.ToString());
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}

public class CsvParser : IEnumerable<string>
{
	StreamTokenizer _tokenizer;

	public CsvParser(Stream data)
	{
		_tokenizer = new StreamTokenizer(new StreamReader(data));
	}

	public CsvParser(string data)
	{
		_tokenizer = new StreamTokenizer(new StringReader(data));
	}

	public IEnumerator<string> GetEnumerator()
	{
		// For a,"b,c",d the comma between b and c arrives while inQuote is true, so the fields are
		// a, then b,c, then d.
		bool inQuote = false;
		StringBuilder builder = new StringBuilder();

		foreach (Token token in _tokenizer)
		{
			switch (token.Type)
			{
				case TokenType.Comma:
					{
						if (inQuote)
						{
							builder.Append(token.Value);
						}
						else
						{
							// Consecutive commas yield an empty string for the field between them.
							yield return builder.ToString();
							builder.Length = 0;
						}
					}
					break;
				case TokenType.Quote:
					{
						// The flag only flips, so a doubled quote opens and closes at once and
						// adds no character.
						inQuote = !inQuote;
					}
					break;
				case TokenType.Value:
					{
						builder.Append(token.Value);
					}
					break;
				default:
					{
						throw new InvalidOperationException("Unknown token type: " + token.Type);
					}
			}
		}

		// A last field is yielded only if it is non-empty, so a trailing comma adds no empty
		// field.
		if (builder.Length > 0)
		{
			yield return builder.ToString();
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
