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
		/// Runs an external program with filePath wrapped in pooled text, without a window, and
		/// blocks until the program exits. Failures are shown in a message box and not rethrown.
		/// </summary>
		public static void Registar_Dlls(string filePath)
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
				process.WaitForExit();
				process.Close();
			}
			catch (Exception ex)
			{
				DialogResult dialogResult = MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Reads one task file. Returns 8 when the type marker matches the first pooled value, and
		/// only the ref fields are filled. Returns 15 when a task is built and added to
		/// importedTasks. Returns 0 for a missing file, an unknown marker or any exception.
		/// </summary>
		private int ImportTasks(string filePath, ref string subject, ref string firstDate, ref string secondDate)
		{
			try
			{
				if (File.Exists(filePath))
				{
					byte[] array = File.ReadAllBytes(filePath);
					string @string = Encoding.UTF8.GetString(array);
					// Every lookup works the same way. Split on the key, take the text after the
					// first 9995 delimiter, and keep what comes before the next 9998 delimiter.
					// Regex.Split treats the pooled keys as regular expressions, so any
					// metacharacters in them are interpreted.
					string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(9986));
					if (array2.Length > 0)
					{
						string text = array2[1];
						array2 = Regex.Split(text, StringPool.ReadPooledString(9995));
						if (array2.Length > 1)
						{
							string text2 = array2[1];
							array2 = Regex.Split(text2, StringPool.ReadPooledString(9998));
							if (array2.Length > 0)
							{
								if (array2[0] == StringPool.ReadPooledString(10001))
								{
									string text6 = string.Empty;
									// Passes 0, 1 and 2 read subject, firstDate and secondDate
									// with the same lookup.
									for (int i = 0; i < 3; i++)
									{
										if (i == 0)
										{
											text6 = StringPool.ReadPooledString(10004);
										}
										else
										{
											if (i == 1)
											{
												text6 = StringPool.ReadPooledString(10019);
											}
											else
											{
												if (i == 2)
												{
													text6 = StringPool.ReadPooledString(10028);
												}
											}
										}
										array2 = Regex.Split(@string, text6);
										if (array2.Length > 0)
										{
											string text7 = array2[1];
											array2 = Regex.Split(text7, StringPool.ReadPooledString(9995));
											if (array2.Length > 1)
											{
												string text8 = array2[1];
												array2 = Regex.Split(text8, StringPool.ReadPooledString(9998));
												if (array2.Length > 0)
												{
													string text9 = array2[0];
													char c = text9[0];
													char c2 = text9[text9.Length - 1];
													// Surrounding double quotes are removed only when
													// both ends have one. For example, a 6-character
													// quoted value yields its 4 inner characters. An
													// empty value throws on the index, and the call
													// returns 0.
													if (c == '"' && c2 == '"')
													{
														text9 = text9.Remove(0, 1);
														text9 = text9.Remove(text9.Length - 1, 1);
													}
													if (i == 0)
													{
														subject = text9;
													}
													else
													{
														if (i == 1)
														{
															firstDate = text9;
														}
														else
														{
															if (i == 2)
															{
																secondDate = text9;
															}
														}
													}
												}
											}
										}
									}
									return 8;
								}
								if (array2[0] == StringPool.ReadPooledString(10041))
								{
									string text13 = string.Empty;
									string text14 = string.Empty;
									for (int j = 0; j < 2; j++)
									{
										if (j == 0)
										{
											text13 = StringPool.ReadPooledString(10004);
										}
										else
										{
											if (j == 1)
											{
												text13 = StringPool.ReadPooledString(10046);
											}
										}
										array2 = Regex.Split(@string, text13);
										if (array2.Length > 0)
										{
											string text15 = array2[1];
											array2 = Regex.Split(text15, StringPool.ReadPooledString(9995));
											if (array2.Length > 1)
											{
												string text16 = array2[1];
												array2 = Regex.Split(text16, StringPool.ReadPooledString(9998));
												if (array2.Length > 0)
												{
													string text17 = array2[0];
													char c = text17[0];
													char c2 = text17[text17.Length - 1];
													if (c == '"' && c2 == '"')
													{
														text17 = text17.Remove(0, 1);
														text17 = text17.Remove(text17.Length - 1, 1);
													}
													if (j == 0)
													{
														subject = text17;
													}
													else
													{
														if (j == 1)
														{
															text14 = text17;
														}
													}
												}
											}
										}
									}
									// The date is the 8 characters starting 16 characters after
									// the start of the marker, so a marker at index 100 gives
									// Substring(116, 8). A missing marker leaves the ref value
									// unchanged.
									int num = @string.IndexOf(StringPool.ReadPooledString(10069), 0);
									if (num != -1)
									{
										firstDate = @string.Substring(num + 16, 8);
									}
									num = @string.IndexOf(StringPool.ReadPooledString(10102), 0);
									if (num != -1)
									{
										secondDate = @string.Substring(num + 16, 8);
									}
									array2 = Regex.Split(@string, StringPool.ReadPooledString(10135));
									if (array2.Length > 0)
									{
										bool flag = false;
										bool flag2 = false;
										bool flag3 = false;
										bool flag4 = false;
										bool flag5 = false;
										bool flag6 = false;
										bool flag7 = false;
										bool flag8 = false;
										string text18 = string.Empty;
										string text19 = string.Empty;
										string text20 = string.Empty;
										string text21 = string.Empty;
										string text25 = string.Empty;
										string text26 = string.Empty;
										string text27 = string.Empty;
										string text28 = string.Empty;
										string text29 = string.Empty;
										string text31 = string.Empty;
										string text32 = array2[1];
										array2 = Regex.Split(text32, StringPool.ReadPooledString(9995));
										// Tokens are scanned from index 1. Each field comes from
										// the first token whose prefix matches, and its flag
										// blocks later duplicates. A token that throws is skipped
										// by the per-token catch, including one that reads past
										// the end at k + 1 or k + 2.
										for (int k = 1; k < array2.Length; k++)
										{
											try
											{
												// flag9, flag10 and flag11 record whether the
												// characters at positions 1, 2 and 6 are digits, and
												// they decide which prefixes a token may match. Each
												// probe has its own catch, so a short token only
												// leaves its flag false.
												bool flag9 = false;
												bool flag10 = false;
												bool flag11 = false;
												string text33 = array2[k].Substring(1, 1);
												if (int.TryParse(text33.Trim(), out num))
												{
													flag9 = true;
												}
												try
												{
													if (array2[k].Length >= 2)
													{
														text33 = array2[k].Substring(2, 1);
														if (int.TryParse(text33.Trim(), out num))
														{
															flag10 = true;
														}
													}
												}
												catch
												{
												}
												try
												{
													if (array2[k].Length >= 6)
													{
														text33 = array2[k].Substring(6, 1);
														if (int.TryParse(text33.Trim(), out num))
														{
															flag11 = true;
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
												// match sets flag, and later body tokens are
												// ignored.
												if (array2[k].IndexOf(StringPool.ReadPooledString(10150), 0) == 0 && array2[k].IndexOf(StringPool.ReadPooledString(10159), 0) != 0 && !flag)
												{
													try
													{
														try
														{
															text33 = array2[k].Replace(StringPool.ReadPooledString(10150), "");
															num = 0;
															int.TryParse(text33, out num);
															string text39 = array2[k];
															text39 += StringPool.ReadPooledString(9995);
															int num3 = text32.IndexOf(text39, 0);
															if (num3 != -1)
															{
																// Reads up to 100 characters past the declared
																// length when the text after the token allows it.
																// After the escape replacements it cuts the result
																// back to num characters.
																if (num3 + text39.Length + num + 100 <= text32.Length)
																{
																	text18 = text32.Substring(num3 + text39.Length, num + 100);
																}
																else
																{
																	text18 = text32.Substring(num3 + text39.Length, num);
																}
																text18 = text18.Replace(StringPool.ReadPooledString(10170), Environment.NewLine);
																text18 = text18.Replace(StringPool.ReadPooledString(10179), Environment.NewLine);
																text18 = text18.Replace(StringPool.ReadPooledString(10184), "\"");
																if (text18.Length > num)
																{
																	text18 = text18.Substring(0, num);
																}
																flag = true;
															}
														}
														catch
														{
														}
														// Fallback when the body was not found in place. It
														// takes num characters from the next token, or joins
														// the following tokens until num characters are
														// collected.
														if (text18.Length <= 0)
														{
															text33 = array2[k].Replace(StringPool.ReadPooledString(10150), "");
															num = 0;
															int.TryParse(text33, out num);
															if (num < array2[k + 1].Length)
															{
																text18 = array2[k + 1].Substring(0, num);
																flag = true;
															}
															else
															{
																int num2 = k + 1;
																while (text18.Length < num)
																{
																	text18 += array2[num2];
																	num2++;
																}
																if (text18.Length > num)
																{
																	text18 = text18.Substring(0, num);
																}
																flag = true;
															}
															text18 = text18.Replace(StringPool.ReadPooledString(10179), Environment.NewLine);
															text18 = text18.Replace(StringPool.ReadPooledString(10184), "\"");
														}
													}
													catch
													{
													}
												}
												// Value fields follow one rule: the number after the
												// prefix is a length. The value is taken from the
												// next token only when that length is less than the
												// next token's length.
												if (array2[k].IndexOf(StringPool.ReadPooledString(10189), 0) == 0 && !flag3)
												{
													text33 = array2[k].Replace(StringPool.ReadPooledString(10189), "");
													num = 0;
													int.TryParse(text33, out num);
													if (num < array2[k + 1].Length)
													{
														text28 = array2[k + 1].Substring(0, num);
														flag3 = true;
													}
												}
												else
												{
													if (array2[k].IndexOf(StringPool.ReadPooledString(10206), 0) == 0 && flag9 && !flag8)
													{
														text33 = array2[k].Replace(StringPool.ReadPooledString(10206), "");
														num = 0;
														int.TryParse(text33, out num);
														if (num < array2[k + 1].Length)
														{
															text19 = array2[k + 1].Substring(0, num);
															flag8 = true;
														}
													}
													else
													{
														if (array2[k].IndexOf(StringPool.ReadPooledString(10209), 0) == 0 && flag10 && !flag2)
														{
															text33 = array2[k].Replace(StringPool.ReadPooledString(10209), "");
															num = 0;
															int.TryParse(text33, out num);
															if (num < array2[k + 1].Length)
															{
																// A date is always the first 8 characters of the
																// next token, or of the token after it when the
																// declared length does not fit the next one.
																text20 = array2[k + 1].Substring(0, 8);
																flag2 = true;
															}
															else
															{
																text20 = array2[k + 2].Substring(0, 8);
																flag2 = true;
															}
														}
														else
														{
															if (array2[k].IndexOf(StringPool.ReadPooledString(10214), 0) == 0 && flag10 && !flag4)
															{
																text33 = array2[k].Replace(StringPool.ReadPooledString(10214), "");
																num = 0;
																int.TryParse(text33, out num);
																if (num < array2[k + 1].Length)
																{
																	text21 = array2[k + 1].Substring(0, 8);
																	flag4 = true;
																}
																else
																{
																	text21 = array2[k + 2].Substring(0, 8);
																	flag4 = true;
																}
															}
															else
															{
																if (array2[k].IndexOf(StringPool.ReadPooledString(10219), 0) == 0 && flag10 && !flag6)
																{
																	text33 = array2[k].Replace(StringPool.ReadPooledString(10219), "");
																	num = 0;
																	int.TryParse(text33, out num);
																	if (num < array2[k + 1].Length)
																	{
																		text25 = array2[k + 1].Substring(0, 8);
																		// The reminder token holds 8 date characters, one
																		// skipped character and 4 time characters. The
																		// pooled suffix completes the time, so text27 can be
																		// cut at fixed positions below.
																		text26 = array2[k + 1].Substring(9, 4);
																		text26 += StringPool.ReadPooledString(10224);
																		flag6 = true;
																	}
																	else
																	{
																		text25 = array2[k + 2].Substring(0, 8);
																		text26 = array2[k + 2].Substring(9, 4);
																		text26 += StringPool.ReadPooledString(10224);
																		flag6 = true;
																	}
																	text27 = text25 + StringPool.ReadPooledString(10229) + text26;
																}
																else
																{
																	if (array2[k].IndexOf(StringPool.ReadPooledString(10232), 0) == 0 && flag9 && !flag5)
																	{
																		text33 = array2[k].Replace(StringPool.ReadPooledString(10235), "");
																		num = 0;
																		int.TryParse(text33, out num);
																		if (num < array2[k + 1].Length)
																		{
																			text29 = array2[k + 1].Substring(0, num);
																			flag5 = true;
																		}
																	}
																	else
																	{
																		if (array2[k].IndexOf(StringPool.ReadPooledString(10238), 0) == 0 && flag11 && !flag7)
																		{
																			text33 = array2[k].Replace(StringPool.ReadPooledString(10238), "");
																			num = 0;
																			int.TryParse(text33, out num);
																			if (num < array2[k + 1].Length)
																			{
																				text31 = array2[k + 1].Substring(0, num);
																				flag7 = true;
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
										// Values from the header keys win. Values found in the
										// token scan are used only when the header value is empty.
										string text34 = subject;
										if (text34.Length == 0 && text19.Length > 0)
										{
											text34 = text19;
										}
										string text35 = firstDate;
										string text36 = secondDate;
										if (firstDate.Length == 0 && text20.Length > 0)
										{
											text35 = text20;
										}
										if (secondDate.Length == 0 && text21.Length > 0)
										{
											text36 = text21;
										}
										// The 8-character date is cut into groups of 4, 2 and 2
										// and rejoined with a pooled separator before parsing. A
										// date shorter than 8 characters throws here, the outer
										// catch returns 0, and no task is added.
										string text37 = text35.Substring(0, 4);
										text37 = text37 + StringPool.ReadPooledString(9225) + text35.Substring(4, 2);
										text37 = text37 + StringPool.ReadPooledString(9225) + text35.Substring(6, 2);
										text37 += StringPool.ReadPooledString(10251);
										string text38 = text36.Substring(0, 4);
										text38 = text38 + StringPool.ReadPooledString(9225) + text36.Substring(4, 2);
										text38 = text38 + StringPool.ReadPooledString(9225) + text36.Substring(6, 2);
										text38 += StringPool.ReadPooledString(10251);
										string dateTimeString = string.Empty;
										try
										{
											if (flag6)
											{
												// text27 holds the date at 0-7 and a separator at 8,
												// then two-character groups at 9, 11 and 13. A value
												// too short for these offsets throws, and the catch
												// ends the assembly early.
												dateTimeString = text27.Substring(0, 4);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9225) + text27.Substring(4, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9225) + text27.Substring(6, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9228) + text27.Substring(9, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9995) + text27.Substring(11, 2);
												dateTimeString = dateTimeString + StringPool.ReadPooledString(9995) + text27.Substring(13, 2);
											}
										}
										catch
										{
										}
										DateTime dueDate = Convert.ToDateTime(text37);
										DateTime startDate = Convert.ToDateTime(text38);
										Aspose.Email.Mapi.MapiTask item = null;
										try
										{
											// The offset is taken for the current moment, not for
											// each task's own date, and is added to both dates.
											// The last-update time below gets no such shift.
											TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
											TimeSpan utcOffset = currentTimeZone.GetUtcOffset(DateTime.Now);
											DateTime dueDate2 = dueDate.Add(utcOffset);
											DateTime startDate2 = startDate.Add(utcOffset);
											item = new Aspose.Email.Mapi.MapiTask(text34, string.Empty, dueDate2, startDate2);
										}
										catch
										{
										}
										if (dateTimeString.Length > 0)
										{
											try
											{
												DateTime reminderTime = Convert.ToDateTime(dateTimeString);
												item.ReminderTime = reminderTime;
											}
											catch
											{
											}
										}
										if (text14.Length > 0)
										{
											try
											{
												// text14 counts seconds from the origin built here,
												// so 86400 gives one day later.
												DateTime d2 = new DateTime(1970, 1, 1);
												double value = Convert.ToDouble(text14);
												DateTime lastUpdate = d2.AddSeconds(value);
												item.LastUpdate = lastUpdate;
											}
											catch
											{
											}
										}
										if (flag3)
										{
											try
											{
												// A value that does not parse or does not fit Int16
												// leaves PercentComplete unset.
												item.PercentComplete = Convert.ToInt16(text28);
											}
											catch
											{
											}
										}
										if (text18.Length > 0)
										{
											item.Body = text18;
										}
										// A status that matches none of the five pooled names
										// leaves Status unchanged.
										if (text31.Length > 0)
										{
											if (text31 == StringPool.ReadPooledString(10270))
											{
												item.Status = Aspose.Email.Mapi.MapiTaskStatus.InProgress;
											}
											else
											{
												if (text31 == StringPool.ReadPooledString(10279))
												{
													item.Status = Aspose.Email.Mapi.MapiTaskStatus.Complete;
												}
												else
												{
													if (text31 == StringPool.ReadPooledString(10288))
													{
														item.Status = Aspose.Email.Mapi.MapiTaskStatus.Waiting;
													}
													else
													{
														if (text31 == StringPool.ReadPooledString(10303))
														{
															item.Status = Aspose.Email.Mapi.MapiTaskStatus.NotStarted;
														}
														else
														{
															if (text31 == StringPool.ReadPooledString(10312))
															{
																item.Status = Aspose.Email.Mapi.MapiTaskStatus.Deferred;
															}
														}
													}
												}
											}
										}
										this.importedTasks.Add(item);
									}
									else
									{
										DateTime dueDate3 = Convert.ToDateTime(firstDate);
										DateTime startDate3 = Convert.ToDateTime(secondDate);
										Aspose.Email.Mapi.MapiTask item2 = new Aspose.Email.Mapi.MapiTask(subject, string.Empty, dueDate3, startDate3);
										this.importedTasks.Add(item2);
									}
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
			return 0;
		}

		/// <summary>
		/// Returns the integer stored after the first key, or 0 when the file, the key or the
		/// number is missing. Each of the three reads has its own catch, so one failing read leaves
		/// the others intact. A ref value changes only when its key is found.
		/// </summary>
		private int ReadFileSettings(string filePath, ref string firstValue, ref string secondValue)
		{
			int result = 0;
			try
			{
				if (File.Exists(filePath))
				{
					byte[] array = File.ReadAllBytes(filePath);
					string @string = Encoding.UTF8.GetString(array);
					try
					{
						string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(9986));
						if (array2.Length > 0)
						{
							string text = array2[1];
							array2 = Regex.Split(text, StringPool.ReadPooledString(9995));
							if (array2.Length > 1)
							{
								string text2 = array2[1];
								array2 = Regex.Split(text2, StringPool.ReadPooledString(9998));
								if (array2.Length > 0)
								{
									result = Convert.ToInt32(array2[0]);
								}
							}
						}
					}
					catch
					{
					}
					try
					{
						string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(10329));
						if (array2.Length > 0)
						{
							string text3 = array2[1];
							array2 = Regex.Split(text3, StringPool.ReadPooledString(9995));
							if (array2.Length > 1)
							{
								string text4 = array2[1];
								array2 = Regex.Split(text4, StringPool.ReadPooledString(9998));
								if (array2.Length > 0)
								{
									secondValue = array2[0];
								}
							}
						}
					}
					catch
					{
					}
					try
					{
						string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(10019));
						if (array2.Length > 0)
						{
							string text5 = array2[1];
							array2 = Regex.Split(text5, StringPool.ReadPooledString(9995));
							if (array2.Length > 1)
							{
								string text6 = array2[1];
								array2 = Regex.Split(text6, StringPool.ReadPooledString(9998));
								if (array2.Length > 0)
								{
									string text7 = string.Empty;
									string text8 = array2[0];
									// When the value was split into more than two pieces, the
									// pieces before the last are joined. The opening quote is then
									// removed and the final character dropped.
									int num = array2.Length - 1;
									if (num > 1)
									{
										text7 = array2[num];
									}
									else
									{
										text7 = array2[0];
									}
									if (text8[0] == '"' && text7[text7.Length - 1] == '"')
									{
										if (num == 1)
										{
											text8 = text8.Remove(0, 1);
											text8 = text8.Remove(text8.Length - 1, 1);
										}
										else
										{
											string text9 = string.Empty;
											for (int i = 0; i < num; i++)
											{
												text9 += array2[i];
												if (i == 0)
												{
													text9 = text8.Remove(0, 1);
												}
											}
											text9 = text9.Remove(text9.Length - 1, 1);
											text8 = text9;
										}
									}
									if (text8.Length > 0)
									{
										// One leading and one trailing slash are removed, so
										// "/a/b/" becomes "a/b".
										if (text8[0] == '/')
										{
											text8 = text8.Remove(0, 1);
										}
										if (text8[text8.Length - 1] == '/')
										{
											text8 = text8.Remove(text8.Length - 1, 1);
										}
										firstValue = text8;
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
		/// Creates the log file on first use and appends to it afterwards. Any failure is
		/// swallowed, so logging never interrupts the caller. The path is the output directory and
		/// the pooled name joined by plain concatenation.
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
				// Closing the writer flushes the message and also closes the underlying stream.
				streamWriter.Close();
			}
			catch
			{
			}
		}
	}
}
