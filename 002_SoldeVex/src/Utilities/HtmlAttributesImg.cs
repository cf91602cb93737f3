/*
 * Extracts the attributes of every img tag in an HTML file, along with the href of an a tag placed
 * directly before it. GetTags reads the lines and removes soft hyphens. It passes each line
 * through HtmlUmlautHandler and lowercases the b and i tags. It can optionally keep only the lines
 * between the flexible_text markers. The lines are then joined into one string, and the spaces
 * around angle brackets are squeezed out. Finally the string is scanned for "<img ", and each
 * attribute list is parsed into a Tags object.
 */
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SoldeVex.Utilities
{
	public class HtmlAttributesImg
	{
		public static readonly string Iso8859_1_Charset = "charset=iso-8859-1";

		private RegistryEntry m_registryEntry;
		private IWin32Window m_ownerForm;
		private static char[] m_delimiters = ";".ToCharArray();

		/// <summary>
		/// A field left null means the attribute was not found or, for Height and Width, its value
		/// was not a whole number.
		/// </summary>
		public class Tags
		{
			public string Href = null;
			public string Src = null;
			public string Alt = null;
			public string Title = null;
			public string Align = null;
			public string Border = null;
			public int? Height = null;
			public int? Width = null;
		}

		public HtmlAttributesImg(IWin32Window ownerForm, RegistryEntry registryEntry)
		{
			m_ownerForm = ownerForm;
			m_registryEntry = registryEntry;
		}

		public Tags[] GetTags(string htmlFilename, bool fWithInFlexText = true)
		{
			List<Tags> returnValue = new List<Tags>();
			HtmlUmlautHandler handler = new HtmlUmlautHandler(m_ownerForm, null);

			string soft_hypen;
			// Character 173 is the soft hyphen; removing it keeps words and attribute values from
			// being split by invisible characters.
			soft_hypen = ((char)173).ToString();

			if (File.Exists(htmlFilename))
			{
				List<string> htmlLines = new List<string>();

				using (StreamReader sr = new StreamReader(htmlFilename, Encoding.Default))
				{
					string line;

					while ((line = sr.ReadLine()) != null)
						htmlLines.Add(line.Replace(soft_hypen, ""));
				}

				List<string> htmlFile = new List<string>();

				for (int index = 0 ; index < htmlLines.Count ; index++)
				{
					string line = htmlLines[index];
					bool modified;

					line = handler.RemoveHtmlUmlaute(line, out modified);
					htmlFile.Add(line.Replace("<B>", "<b>").Replace("</B>", "</b>").Replace("<I>", "<i>").Replace("</I>", "</i>"));
				}

				if (fWithInFlexText)
				{
					int start = 0;
					int end = htmlFile.Count - 1;

					for (int index = 0 ; index < htmlFile.Count ; index++)
					{
						if (htmlFile[index].IndexOf("<flexible_text") != -1)
						{
							start = index;
							break;
						}
					}

					for (int index = start ; index < htmlFile.Count ; index++)
					{
						if (htmlFile[index].IndexOf("</flexible_text>") != -1)
						{
							end = index;
							break;
						}
					}

					// When neither marker is found, start stays 0 and end stays at the last line,
					// so nothing is removed.
					if (start > 0 || end < htmlFile.Count - 1)
					{
						while (end < htmlFile.Count)
							htmlFile.RemoveAt(htmlFile.Count - 1);

						for (int index = start ; index >= 0 ; index--)
							htmlFile.RemoveAt(index);
					}
				}

				if (htmlFile.Count > 0)
				{
					StringBuilder sb = new StringBuilder(htmlFile.Count * 100);
					int prevLength;

					for (int line = 0 ; line < htmlFile.Count ; line++)
						sb.Append(htmlFile[line]);

					// Each pass removes one space on each side, so the loop runs until nothing
					// shrinks. For example, "<  img" becomes "< img" and then "<img". The space
					// after "img" is not next to a bracket, so the "<img " search still matches.
					do
					{
						prevLength = sb.Length;
						sb.Replace(" <", "<");
						sb.Replace("< ", "<");
						sb.Replace(" >", ">");
						sb.Replace("> ", ">");
					}
					while (sb.Length < prevLength);

					string htmlLine = sb.ToString();

					for (int start = 0 ; (start = htmlLine.IndexOf("<img ", start)) != -1 ;)
					{
						int end = htmlLine.IndexOf(">", start);

						if (start != -1 && end > start)
						{
							Tags imgTags = new Tags();
							// For "<img src=\"a.png\">" with start 0 and end 16, length is 12 and
							// tag is " src=\"a.png\"", which runs from the space after "img" to
							// just before '>'.
							int length = end - start - 4;
							string tag = htmlLine.Substring(start + 4, length);
							// Single-quoted and unquoted values are put in double quotes first, so
							// that splitting on the quote char gives name, value, name, value pairs.
							// The name keeps its "=", which Trim removes.
							tag = Regex.Replace(tag, "=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"']+))", m => "=\"" + m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value + "\"");
							// " src=\"a.png\" alt=\"x\"" splits into " src=", "a.png", " alt=",
							// "x" and "", so names sit at even positions and their values follow
							// them.
							string[] tags = tag.Split('"');

							for (int tagIndex = 0 ; tagIndex < tags.Length ; tagIndex++)
							{
								string[] styles;
								string keyword = tags[tagIndex].Trim(new char[] { ' ', '=', ';' });

								// The last part follows the last value, such as the "/" of a
								// self-closing tag, and has no value of its own.
								if (keyword.Length == 0 || tagIndex == tags.Length - 1)
									continue;

								// The pre-increment consumes the value, so the loop's own
								// increment moves on to the next name.
								string argument = tags[++tagIndex];

								switch (keyword)
								{
									case "src": imgTags.Src = argument; break;
									case "alt": imgTags.Alt = argument; break;
									case "title": imgTags.Title = argument; break;
									case "align": imgTags.Align = argument; break;
									case "width":
										// "120px" parses to 120; a value such as "50%" fails and
										// leaves Width null. length is reused here as scratch.
										if (Int32.TryParse(argument.Replace("px", null), out length))
											imgTags.Width = length;
										break;

									case "height":
										if (Int32.TryParse(argument.Replace("px", null), out length))
											imgTags.Height = length;
										break;
									case "style":
										// "width:120px; border: 1px solid" sets Width to 120, and
										// the border value " 1px solid" becomes "1" once "px" and
										// "solid" are removed and the result is trimmed.
										styles = argument.Split(m_delimiters);

										for (int styleIndex = 0 ; styleIndex < styles.Length ; styleIndex++)
										{
											// Segments without a colon, such as the empty one
											// after a trailing ';', are skipped.
											string[] parameters = styles[styleIndex].Split(':');

											if (parameters.Length < 2)
												continue;

											string parameterArgument = parameters[1].Replace("px", null).Replace("solid", null).Trim();
											string parameter = parameters[0].Trim(new char[] { ' ', '=' });

											switch (parameter)
											{
												case "width":
													if (Int32.TryParse(parameterArgument, out length))
														imgTags.Width = length;

													break;

												case "height":
													if (Int32.TryParse(parameterArgument, out length))
														imgTags.Height = length;
													break;

												case "border":
													imgTags.Border = parameterArgument;
													break;
											}
										}

										break;

									case "border":
										imgTags.Border = argument;
										break;
								}
							}

							returnValue.Add(imgTags);

							// Only an img that directly follows a tag is checked. The walk goes
							// back to the nearest '<', and only a tag whose next character is 'a'
							// is read. For "<a href=\"x.html\"><img", index is 0 and start is 17,
							// so the substring is " href=\"x.html\"" and Href becomes "x.html".
							// Only an href written as the first attribute is found.
							if (start > 0 && htmlLine[start - 1] == '>')
							{
								for (int index = start - 1 ; index >= 0 ; index--)
								{
									if (htmlLine[index] == '<')
									{
										if (htmlLine[index + 1] == 'a')
										{
											tag = htmlLine.Substring(index + 2, start - index - 3);
											tags = tag.Split('"');

											if (tags[0].Trim(new char[] { ' ', '=', ';' }) == "href")
												imgTags.Href = tags[1];
										}
										break;
									}
								}
							}
							// The search resumes after this tag's '>'.
							start = end + 1;
						}
						else
							break;
					}
				}
			}

			return returnValue.ToArray();
		}
	}
}
