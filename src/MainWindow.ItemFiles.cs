/*
 * Reads item files as UTF-8 text and pulls out values by splitting on a pooled key, then on a
 * pooled delimiter and a pooled terminator, and keeping the piece between the two. ImportTasks
 * uses a type field found this way to choose a layout. One layout fills the ref subject and date
 * strings and returns 8. The other also walks a length-prefixed token stream, builds an Aspose
 * MapiTask, adds it to importedTasks and returns 15. ReadFileSettings reads the same type field as
 * an integer plus two string fields, RegisterDlls runs an external program and waits for it, and
 * AppendLog appends a line to a log file under outputDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Strings;

namespace ZimbraConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the argument string by placing filePath between two pooled strings, then starts
		/// the pooled program with no window, no shell and redirected output. Any exception is
		/// shown in a message box instead of reaching the caller.
		/// </summary>
		public static void RegisterDlls(string filePath)
		{
			try
			{
				string arguments = StringPool.ReadPooledString(9949) + filePath + StringPool.ReadPooledString(9958);
				System.Diagnostics.Process process = new System.Diagnostics.Process();
				process.StartInfo.FileName = StringPool.ReadPooledString(9961);
				process.StartInfo.Arguments = arguments;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.RedirectStandardOutput = true;
				process.Start();
				// WaitForExit makes the call synchronous, so the caller resumes only after the
				// external program ends; Close then releases the Process handle.
				process.WaitForExit();
				process.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Returns 8 or 15 depending on which pooled type value the file holds. It returns 0 when
		/// the file is missing, when the type matches neither value, or when any step throws. The
		/// ref strings are written only for fields that are found, so any field that is not found
		/// keeps the caller's value.
		/// </summary>
		private int ImportTasks(string filePath, ref string subject, ref string firstDate, ref string secondDate)
		{
			try
			{
				if (File.Exists(filePath))
				{
					byte[] bytes = File.ReadAllBytes(filePath);
					string fileText = Encoding.UTF8.GetString(bytes);
					// Each key lookup follows the same steps: split on the key, take the text
					// after its first occurrence, split that on the delimiter, take the second
					// piece, split on the terminator and keep the first piece. Regex.Split treats
					// each pooled string as a regular expression, not as literal text.
					string[] parts = Regex.Split(fileText, StringPool.ReadPooledString(9986));
					if (parts.Length > 0)
					{
						// If the key does not occur, Split returns a single element and this index
						// throws; the outer catch then ends the method with 0.
						string afterTypeKey = parts[1];
						parts = Regex.Split(afterTypeKey, StringPool.ReadPooledString(9995));
						if (parts.Length > 1)
						{
							string afterTypeDelimiter = parts[1];
							parts = Regex.Split(afterTypeDelimiter, StringPool.ReadPooledString(9998));
							if (parts.Length > 0)
							{
								// In this layout, three keys fill subject, firstDate and
								// secondDate in that order, and each value loses one pair of
								// surrounding double quotes.
								if (parts[0] == StringPool.ReadPooledString(10001))
								{
									string key = string.Empty;
									for (int i = 0; i < 3; i++)
									{
										if (i == 0)
										{
											key = StringPool.ReadPooledString(10004);
										}
										else
										{
											if (i == 1)
											{
												key = StringPool.ReadPooledString(10019);
											}
											else
											{
												if (i == 2)
												{
													key = StringPool.ReadPooledString(10028);
												}
											}
										}
										// Each key is searched in the whole file text, not only
										// after the type field, so its first occurrence anywhere
										// wins.
										parts = Regex.Split(fileText, key);
										if (parts.Length > 0)
										{
											string afterKey = parts[1];
											parts = Regex.Split(afterKey, StringPool.ReadPooledString(9995));
											if (parts.Length > 1)
											{
												string afterDelimiter = parts[1];
												parts = Regex.Split(afterDelimiter, StringPool.ReadPooledString(9998));
												if (parts.Length > 0)
												{
													string value = parts[0];
													// An empty value makes value[0] throw. This layout
													// has no inner try, so fields already assigned stay
													// assigned and the method returns 0.
													char firstChar = value[0];
													char lastChar = value[value.Length - 1];
													// For a value written as "Report" with quotes on
													// both ends, both checks pass and the two Removes
													// leave Report; a value quoted on only one side is
													// kept unchanged.
													if (firstChar == '"' && lastChar == '"')
													{
														value = value.Remove(0, 1);
														value = value.Remove(value.Length - 1, 1);
													}
													if (i == 0)
													{
														subject = value;
													}
													else
													{
														if (i == 1)
														{
															firstDate = value;
														}
														else
														{
															if (i == 2)
															{
																secondDate = value;
															}
														}
													}
												}
											}
										}
									}
									return 8;
								}
								// In this layout, subject and a last-update seconds value are read
								// with the key lookup, two dates are taken at fixed offsets, and a
								// token section is then parsed into task fields.
								if (parts[0] == StringPool.ReadPooledString(10041))
								{
									string key = string.Empty;
									string lastUpdateSeconds = string.Empty;
									for (int j = 0; j < 2; j++)
									{
										if (j == 0)
										{
											key = StringPool.ReadPooledString(10004);
										}
										else
										{
											if (j == 1)
											{
												key = StringPool.ReadPooledString(10046);
											}
										}
										parts = Regex.Split(fileText, key);
										if (parts.Length > 0)
										{
											string afterKey = parts[1];
											parts = Regex.Split(afterKey, StringPool.ReadPooledString(9995));
											if (parts.Length > 1)
											{
												string afterDelimiter = parts[1];
												parts = Regex.Split(afterDelimiter, StringPool.ReadPooledString(9998));
												if (parts.Length > 0)
												{
													string value = parts[0];
													char firstChar = value[0];
													char lastChar = value[value.Length - 1];
													if (firstChar == '"' && lastChar == '"')
													{
														value = value.Remove(0, 1);
														value = value.Remove(value.Length - 1, 1);
													}
													if (j == 0)
													{
														subject = value;
													}
													else
													{
														if (j == 1)
														{
															lastUpdateSeconds = value;
														}
													}
												}
											}
										}
									}
									// Each date is the 8 characters that start 16 characters after
									// the start of its pooled marker. A missing marker leaves the
									// caller's value, and too few remaining characters make
									// Substring throw, which ends the method with 0.
									int num = fileText.IndexOf(StringPool.ReadPooledString(10069), 0);
									if (num != -1)
									{
										firstDate = fileText.Substring(num + 16, 8);
									}
									num = fileText.IndexOf(StringPool.ReadPooledString(10102), 0);
									if (num != -1)
									{
										secondDate = fileText.Substring(num + 16, 8);
									}
									// The text after the first occurrence of the pooled section
									// marker is split on the delimiter into tokens. Each token is
									// matched against pooled prefixes, and its value usually comes
									// from the next token, limited to the length written in the
									// prefixed token.
									parts = Regex.Split(fileText, StringPool.ReadPooledString(10135));
									if (parts.Length > 0)
									{
										// Every field has its own found flag, so only the first
										// token that matches a field is used for it.
										bool bodyFound = false;
										bool dueDateFound = false;
										bool percentFound = false;
										bool startDateFound = false;
										bool ignoredValueFound = false;
										bool reminderFound = false;
										bool statusFound = false;
										bool subjectFound = false;
										string body = string.Empty;
										string tokenSubject = string.Empty;
										string tokenDueDate = string.Empty;
										string tokenStartDate = string.Empty;
										string reminderDate = string.Empty;
										string reminderTimeOfDay = string.Empty;
										string reminder = string.Empty;
										string percentComplete = string.Empty;
										string ignoredValue = string.Empty;
										string status = string.Empty;
										string taskText = parts[1];
										parts = Regex.Split(taskText, StringPool.ReadPooledString(9995));
										// The loop starts at 1, so the text before the first
										// delimiter is never treated as a token. Each token has
										// its own try, so reading past the end of parts skips only
										// that token.
										for (int k = 1; k < parts.Length; k++)
										{
											try
											{
												// digitAt1, digitAt2 and digitAt6 record whether the
												// characters at positions 1, 2 and 6 are digits, and
												// they decide which prefixes a token may match. Each
												// probe has its own catch, so a short token only
												// leaves its flag false.
												bool digitAt1 = false;
												bool digitAt2 = false;
												bool digitAt6 = false;
												// Unlike the two probes below, this probe has no
												// catch of its own. A token shorter than 2
												// characters throws here, and the per-token catch
												// skips it before any prefix is tested.
												string numberText = parts[k].Substring(1, 1);
												if (int.TryParse(numberText.Trim(), out num))
												{
													digitAt1 = true;
												}
												try
												{
													if (parts[k].Length >= 2)
													{
														numberText = parts[k].Substring(2, 1);
														if (int.TryParse(numberText.Trim(), out num))
														{
															digitAt2 = true;
														}
													}
												}
												catch
												{
												}
												try
												{
													if (parts[k].Length >= 6)
													{
														numberText = parts[k].Substring(6, 1);
														if (int.TryParse(numberText.Trim(), out num))
														{
															digitAt6 = true;
														}
													}
												}
												catch
												{
												}
												// The body token carries the body's length after the
												// pooled prefix. The body is found in the unsplit
												// text right after that token and its delimiter, so
												// delimiters inside the body survive. The first
												// match sets bodyFound, and later body tokens are
												// ignored.
												if (parts[k].IndexOf(StringPool.ReadPooledString(10150), 0) == 0 && parts[k].IndexOf(StringPool.ReadPooledString(10159), 0) != 0 && !bodyFound)
												{
													try
													{
														try
														{
															// The declared body length is whatever follows the
															// prefix. For example, a prefix followed by 42 gives
															// num 42, and text that does not parse leaves num at
															// 0.
															numberText = parts[k].Replace(StringPool.ReadPooledString(10150), "");
															num = 0;
															int.TryParse(numberText, out num);
															string bodyToken = parts[k];
															bodyToken += StringPool.ReadPooledString(9995);
															// The search starts at the beginning of taskText, so
															// an identical earlier token with its delimiter
															// would be found first.
															int bodyTokenIndex = taskText.IndexOf(bodyToken, 0);
															if (bodyTokenIndex != -1)
															{
																// Reads up to 100 characters past the declared
																// length when the text after the token allows it.
																// After the escape replacements it cuts the result
																// back to num characters.
																if (bodyTokenIndex + bodyToken.Length + num + 100 <= taskText.Length)
																{
																	// With num 42 and at least 142 characters after the
																	// token, 142 characters are read; otherwise exactly
																	// 42 are read. If fewer than 42 remain, Substring
																	// throws, the inner catch leaves body empty, and the
																	// fallback below takes over.
																	body = taskText.Substring(bodyTokenIndex + bodyToken.Length, num + 100);
																}
																else
																{
																	body = taskText.Substring(bodyTokenIndex + bodyToken.Length, num);
																}
																// The replacements run before the cut, so num is
																// applied to the text after unescaping.
																body = body.Replace(StringPool.ReadPooledString(10170), Environment.NewLine);
																body = body.Replace(StringPool.ReadPooledString(10179), Environment.NewLine);
																body = body.Replace(StringPool.ReadPooledString(10184), "\"");
																if (body.Length > num)
																{
																	body = body.Substring(0, num);
																}
																bodyFound = true;
															}
														}
														catch
														{
														}
														// This fallback runs when the search found nothing
														// or threw. It rebuilds the body from the tokens
														// that follow, which have already lost the
														// delimiters between them.
														if (body.Length <= 0)
														{
															numberText = parts[k].Replace(StringPool.ReadPooledString(10150), "");
															num = 0;
															int.TryParse(numberText, out num);
															// When the next token is longer than num, the body
															// is its first num characters. For example, num 10
															// and a 25-character token give the first 10
															// characters.
															if (num < parts[k + 1].Length)
															{
																body = parts[k + 1].Substring(0, num);
																bodyFound = true;
															}
															else
															{
																int next = k + 1;
																// Tokens from k+1 onward are appended until the
																// length reaches num, and the result is then cut to
																// num. If the tokens run out first, the index
																// throws, the catch keeps the partial body, and
																// bodyFound stays false.
																while (body.Length < num)
																{
																	body += parts[next];
																	next++;
																}
																if (body.Length > num)
																{
																	body = body.Substring(0, num);
																}
																bodyFound = true;
															}
															body = body.Replace(StringPool.ReadPooledString(10179), Environment.NewLine);
															body = body.Replace(StringPool.ReadPooledString(10184), "\"");
														}
													}
													catch
													{
													}
												}
												// The percent test stands apart from the else-if
												// chain that follows, so a token that fails it still
												// reaches the other prefixes; that chain assigns at
												// most one field per token. The value is kept only
												// when the next token is longer than num.
												if (parts[k].IndexOf(StringPool.ReadPooledString(10189), 0) == 0 && !percentFound)
												{
													numberText = parts[k].Replace(StringPool.ReadPooledString(10189), "");
													num = 0;
													int.TryParse(numberText, out num);
													if (num < parts[k + 1].Length)
													{
														percentComplete = parts[k + 1].Substring(0, num);
														percentFound = true;
													}
												}
												else
												{
													// A subject token counts only when position 1 holds
													// a digit, which separates it from other tokens that
													// start with the same prefix.
													if (parts[k].IndexOf(StringPool.ReadPooledString(10206), 0) == 0 && digitAt1 && !subjectFound)
													{
														numberText = parts[k].Replace(StringPool.ReadPooledString(10206), "");
														num = 0;
														int.TryParse(numberText, out num);
														if (num < parts[k + 1].Length)
														{
															tokenSubject = parts[k + 1].Substring(0, num);
															subjectFound = true;
														}
													}
													else
													{
														// A date always takes 8 characters, whatever num
														// says. When num is not less than the next token's
														// length, the 8 characters come from the token after
														// it instead.
														if (parts[k].IndexOf(StringPool.ReadPooledString(10209), 0) == 0 && digitAt2 && !dueDateFound)
														{
															numberText = parts[k].Replace(StringPool.ReadPooledString(10209), "");
															num = 0;
															int.TryParse(numberText, out num);
															if (num < parts[k + 1].Length)
															{
																tokenDueDate = parts[k + 1].Substring(0, 8);
																dueDateFound = true;
															}
															else
															{
																tokenDueDate = parts[k + 2].Substring(0, 8);
																dueDateFound = true;
															}
														}
														else
														{
															// This uses the same rule as the due date: 8
															// characters from the next token, or from the token
															// after that when num does not fit.
															if (parts[k].IndexOf(StringPool.ReadPooledString(10214), 0) == 0 && digitAt2 && !startDateFound)
															{
																numberText = parts[k].Replace(StringPool.ReadPooledString(10214), "");
																num = 0;
																int.TryParse(numberText, out num);
																if (num < parts[k + 1].Length)
																{
																	tokenStartDate = parts[k + 1].Substring(0, 8);
																	startDateFound = true;
																}
																else
																{
																	tokenStartDate = parts[k + 2].Substring(0, 8);
																	startDateFound = true;
																}
															}
															else
															{
																// The reminder needs a date and a time from one
																// token, so that token must be at least 13
																// characters long; a shorter one throws, and the
																// per-token catch skips it.
																if (parts[k].IndexOf(StringPool.ReadPooledString(10219), 0) == 0 && digitAt2 && !reminderFound)
																{
																	numberText = parts[k].Replace(StringPool.ReadPooledString(10219), "");
																	num = 0;
																	int.TryParse(numberText, out num);
																	if (num < parts[k + 1].Length)
																	{
																		reminderDate = parts[k + 1].Substring(0, 8);
																		// The reminder token holds 8 date characters, one
																		// skipped character and 4 time characters. The
																		// pooled suffix completes the time, so reminder can be
																		// cut at fixed positions below.
																		reminderTimeOfDay = parts[k + 1].Substring(9, 4);
																		reminderTimeOfDay += StringPool.ReadPooledString(10224);
																		reminderFound = true;
																	}
																	else
																	{
																		reminderDate = parts[k + 2].Substring(0, 8);
																		reminderTimeOfDay = parts[k + 2].Substring(9, 4);
																		reminderTimeOfDay += StringPool.ReadPooledString(10224);
																		reminderFound = true;
																	}
																	// Joins the date and the completed time with a
																	// pooled separator, in the layout that the assembly
																	// after the loop cuts apart.
																	reminder = reminderDate + StringPool.ReadPooledString(10229) + reminderTimeOfDay;
																}
																else
																{
																	if (parts[k].IndexOf(StringPool.ReadPooledString(10232), 0) == 0 && digitAt1 && !ignoredValueFound)
																	{
																		numberText = parts[k].Replace(StringPool.ReadPooledString(10235), "");
																		num = 0;
																		int.TryParse(numberText, out num);
																		if (num < parts[k + 1].Length)
																		{
																			ignoredValue = parts[k + 1].Substring(0, num);
																			ignoredValueFound = true;
																		}
																	}
																	else
																	{
																		// A status token counts only when position 6 holds a
																		// digit; its text is matched against five pooled
																		// status strings further down.
																		if (parts[k].IndexOf(StringPool.ReadPooledString(10238), 0) == 0 && digitAt6 && !statusFound)
																		{
																			numberText = parts[k].Replace(StringPool.ReadPooledString(10238), "");
																			num = 0;
																			int.TryParse(numberText, out num);
																			if (num < parts[k + 1].Length)
																			{
																				status = parts[k + 1].Substring(0, num);
																				statusFound = true;
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											catch
											{
											}
										}
										// Values from the key lookups and fixed offsets take
										// priority. Token values fill subject and the dates only
										// where those left an empty string.
										string taskSubject = subject;
										if (taskSubject.Length == 0 && tokenSubject.Length > 0)
										{
											taskSubject = tokenSubject;
										}
										string dueDateText = firstDate;
										string startDateText = secondDate;
										if (firstDate.Length == 0 && tokenDueDate.Length > 0)
										{
											dueDateText = tokenDueDate;
										}
										if (secondDate.Length == 0 && tokenStartDate.Length > 0)
										{
											startDateText = tokenStartDate;
										}
										// Each date text is cut into its first 4, next 2 and next
										// 2 characters and rejoined with pooled separators and a
										// pooled suffix, so 12345678 becomes 1234, 56 and 78 with
										// separators between them. A text shorter than 8
										// characters throws, and the method returns 0 without
										// adding a task.
										string dueDateString = dueDateText.Substring(0, 4);
										dueDateString = dueDateString + StringPool.ReadPooledString(9225) + dueDateText.Substring(4, 2);
										dueDateString = dueDateString + StringPool.ReadPooledString(9225) + dueDateText.Substring(6, 2);
										dueDateString += StringPool.ReadPooledString(10251);
										string startDateString = startDateText.Substring(0, 4);
										startDateString = startDateString + StringPool.ReadPooledString(9225) + startDateText.Substring(4, 2);
										startDateString = startDateString + StringPool.ReadPooledString(9225) + startDateText.Substring(6, 2);
										startDateString += StringPool.ReadPooledString(10251);
										string dateTimeString = string.Empty;
										try
										{
											if (reminderFound)
											{
												// reminder holds the date at 0-7 and a separator at 8,
												// then two-character groups at 9, 11 and 13. A value
												// too short for these offsets throws, and the catch
												// ends the assembly early.
												dateTimeString = reminder.Substring(0, 4);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9225) + reminder.Substring(4, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9225) + reminder.Substring(6, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9228) + reminder.Substring(9, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9995) + reminder.Substring(11, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9995) + reminder.Substring(13, 2);
											}
										}
										catch
										{
										}
										// Convert.ToDateTime parses with the current culture; a
										// string it cannot parse throws and ends the method with
										// 0.
										DateTime dueDate = Convert.ToDateTime(dueDateString);
										DateTime startDate = Convert.ToDateTime(startDateString);
										Aspose.Email.Mapi.MapiTask task = null;
										try
										{
											// The local UTC offset for the current moment, not for
											// each date, is added to both dates. If this block
											// throws, task stays null.
											TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
											TimeSpan utcOffset = currentTimeZone.GetUtcOffset(DateTime.Now);
											DateTime localDueDate = dueDate.Add(utcOffset);
											DateTime localStartDate = startDate.Add(utcOffset);
											task = new Aspose.Email.Mapi.MapiTask(taskSubject, string.Empty, localDueDate, localStartDate);
										}
										catch
										{
										}
										if (dateTimeString.Length > 0)
										{
											try
											{
												// Runs only when the reminder assembly finished. A
												// string that does not parse leaves the task without
												// a reminder.
												DateTime reminderTime = Convert.ToDateTime(dateTimeString);
												task.ReminderTime = reminderTime;
											}
											catch
											{
											}
										}
										if (lastUpdateSeconds.Length > 0)
										{
											try
											{
												// lastUpdateSeconds counts seconds from the origin built here,
												// so 86400 gives one day later.
												DateTime epoch = new DateTime(1970, 1, 1);
												double seconds = Convert.ToDouble(lastUpdateSeconds);
												DateTime lastUpdate = epoch.AddSeconds(seconds);
												task.LastUpdate = lastUpdate;
											}
											catch
											{
											}
										}
										if (percentFound)
										{
											try
											{
												// Convert.ToInt16 accepts only whole numbers in the
												// Int16 range, so a text such as 50.5 leaves
												// PercentComplete unset.
												task.PercentComplete = Convert.ToInt16(percentComplete);
											}
											catch
											{
											}
										}
										if (body.Length > 0)
										{
											task.Body = body;
										}
										if (status.Length > 0)
										{
											// Five pooled strings map to InProgress, Complete,
											// Waiting, NotStarted and Deferred. Any other status
											// text leaves the task's status as constructed.
											if (status == StringPool.ReadPooledString(10270))
											{
												task.Status = Aspose.Email.Mapi.MapiTaskStatus.InProgress;
											}
											else
											{
												if (status == StringPool.ReadPooledString(10279))
												{
													task.Status = Aspose.Email.Mapi.MapiTaskStatus.Complete;
												}
												else
												{
													if (status == StringPool.ReadPooledString(10288))
													{
														task.Status = Aspose.Email.Mapi.MapiTaskStatus.Waiting;
													}
													else
													{
														if (status == StringPool.ReadPooledString(10303))
														{
															task.Status = Aspose.Email.Mapi.MapiTaskStatus.NotStarted;
														}
														else
														{
															if (status == StringPool.ReadPooledString(10312))
															{
																task.Status = Aspose.Email.Mapi.MapiTaskStatus.Deferred;
															}
														}
													}
												}
											}
										}
										// importedTasks collects tasks across calls; this branch
										// adds exactly one task per file.
										this.importedTasks.Add(task);
									}
									else
									{
										DateTime dueDate = Convert.ToDateTime(firstDate);
										DateTime startDate = Convert.ToDateTime(secondDate);
										Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask(subject, string.Empty, dueDate, startDate);
										this.importedTasks.Add(task);
									}
									// 15 marks the second layout. Subject and the dates in the ref
									// strings may have been changed by the lookups above, but not
									// by token values.
									return 15;
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			// Reached when the file does not exist, when the type matches neither pooled value, or
			// after an exception was swallowed.
			return 0;
		}

		/// <summary>
		/// Returns the type field parsed as an integer, or 0. secondValue receives the field of one
		/// pooled key, and firstValue receives another field after quotes and one leading and one
		/// trailing slash are removed. The three lookups each have their own try, so a missing or
		/// malformed field leaves only its own output unchanged.
		/// </summary>
		private int ReadFileSettings(string filePath, ref string firstValue, ref string secondValue)
		{
			int result = 0;
			try
			{
				if (File.Exists(filePath))
				{
					byte[] bytes = File.ReadAllBytes(filePath);
					string fileText = Encoding.UTF8.GetString(bytes);
					try
					{
						string[] parts = Regex.Split(fileText, StringPool.ReadPooledString(9986));
						if (parts.Length > 0)
						{
							string afterKey = parts[1];
							parts = Regex.Split(afterKey, StringPool.ReadPooledString(9995));
							if (parts.Length > 1)
							{
								string afterDelimiter = parts[1];
								parts = Regex.Split(afterDelimiter, StringPool.ReadPooledString(9998));
								if (parts.Length > 0)
								{
									// A type text that is not an integer makes Convert.ToInt32
									// throw; the catch leaves result at 0.
									result = Convert.ToInt32(parts[0]);
								}
							}
						}
					}
					catch
					{
					}
					try
					{
						string[] parts = Regex.Split(fileText, StringPool.ReadPooledString(10329));
						if (parts.Length > 0)
						{
							string afterKey = parts[1];
							parts = Regex.Split(afterKey, StringPool.ReadPooledString(9995));
							if (parts.Length > 1)
							{
								string afterDelimiter = parts[1];
								parts = Regex.Split(afterDelimiter, StringPool.ReadPooledString(9998));
								if (parts.Length > 0)
								{
									secondValue = parts[0];
								}
							}
						}
					}
					catch
					{
					}
					try
					{
						string[] parts = Regex.Split(fileText, StringPool.ReadPooledString(10019));
						if (parts.Length > 0)
						{
							string afterKey = parts[1];
							parts = Regex.Split(afterKey, StringPool.ReadPooledString(9995));
							if (parts.Length > 1)
							{
								string afterDelimiter = parts[1];
								parts = Regex.Split(afterDelimiter, StringPool.ReadPooledString(9998));
								if (parts.Length > 0)
								{
									// Unlike the other lookups, this one keeps text that contains
									// the terminator. When more than two pieces follow the
									// delimiter, the last piece is checked for the closing quote
									// instead of the first.
									string lastPiece = string.Empty;
									string value = parts[0];
									int lastIndex = parts.Length - 1;
									if (lastIndex > 1)
									{
										lastPiece = parts[lastIndex];
									}
									else
									{
										lastPiece = parts[0];
									}
									if (value[0] == '"' && lastPiece[lastPiece.Length - 1] == '"')
									{
										if (lastIndex == 1)
										{
											value = value.Remove(0, 1);
											value = value.Remove(value.Length - 1, 1);
										}
										else
										{
											// joined becomes parts[0] without its first character,
											// followed by each later piece except the last, with
											// the terminators dropped; its final character is then
											// removed. With a single piece the loop does not run,
											// Remove throws, and firstValue is left unchanged.
											string joined = string.Empty;
											for (int i = 0; i < lastIndex; i++)
											{
												joined += parts[i];
												if (i == 0)
												{
													joined = value.Remove(0, 1);
												}
											}
											joined = joined.Remove(joined.Length - 1, 1);
											value = joined;
										}
									}
									// For example, /a/b/ becomes a/b. A value that is a single
									// slash becomes empty after the first removal, the second
									// check throws, and firstValue keeps its earlier value.
									if (value.Length > 0)
									{
										if (value[0] == '/')
										{
											value = value.Remove(0, 1);
										}
										if (value[value.Length - 1] == '/')
										{
											value = value.Remove(value.Length - 1, 1);
										}
										firstValue = value;
									}
								}
							}
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Appends message as one line to a path built by joining outputDirectory and a pooled name
		/// with plain concatenation, and creates the file on first use. Every exception is
		/// swallowed, so a failed write never interrupts the caller.
		/// </summary>
		private void AppendLog(string message)
		{
			try
			{
				FileStream fileStream = null;
				string path = this.outputDirectory + StringPool.ReadPooledString(831);
				FileInfo fileInfo = new FileInfo(path);
				if (!fileInfo.Exists)
				{
					fileStream = fileInfo.Create();
				}
				else
				{
					fileStream = new FileStream(path, System.IO.FileMode.Append);
				}
				StreamWriter streamWriter = new StreamWriter(fileStream);
				streamWriter.WriteLine(message);
				// Closing the writer flushes the line and also closes fileStream, which frees the
				// file for the next call.
				streamWriter.Close();
			}
			catch
			{
			}
		}
	}
}
