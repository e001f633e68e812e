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
				bool condition = !File.Exists(filePath);
				if (!condition)
				{
					byte[] array = File.ReadAllBytes(filePath);
					string @string = Encoding.UTF8.GetString(array);
					// Every lookup works the same way. Split on the key, take the text after the
					// first 9995 delimiter, and keep what comes before the next 9998 delimiter.
					// Regex.Split treats the pooled keys as regular expressions, so any
					// metacharacters in them are interpreted.
					string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(9986));
					condition = (array2.Length > 0);
					if (condition)
					{
						string text = array2[1];
						array2 = Regex.Split(text, StringPool.ReadPooledString(9995));
						condition = (array2.Length > 1);
						if (condition)
						{
							string text2 = array2[1];
							array2 = Regex.Split(text2, StringPool.ReadPooledString(9998));
							condition = (array2.Length > 0);
							if (condition)
							{
								condition = (array2[0] == StringPool.ReadPooledString(10001));
								if (condition)
								{
									string text6 = string.Empty;
									// Passes 0, 1 and 2 read subject, firstDate and secondDate
									// with the same lookup.
									for (int i = 0; i < 3; i++)
									{
										condition = (i == 0);
										if (condition)
										{
											text6 = StringPool.ReadPooledString(10004);
										}
										else
										{
											condition = (i == 1);
											if (condition)
											{
												text6 = StringPool.ReadPooledString(10019);
											}
											else
											{
												condition = (i == 2);
												if (condition)
												{
													text6 = StringPool.ReadPooledString(10028);
												}
											}
										}
										array2 = Regex.Split(@string, text6);
										condition = (array2.Length > 0);
										if (condition)
										{
											string text7 = array2[1];
											array2 = Regex.Split(text7, StringPool.ReadPooledString(9995));
											condition = (array2.Length > 1);
											if (condition)
											{
												string text8 = array2[1];
												array2 = Regex.Split(text8, StringPool.ReadPooledString(9998));
												condition = (array2.Length > 0);
												if (condition)
												{
													string text9 = array2[0];
													char c = text9[0];
													char c2 = text9[text9.Length - 1];
													// Surrounding double quotes are removed only when
													// both ends have one. For example, a 6-character
													// quoted value yields its 4 inner characters. An
													// empty value throws on the index, and the call
													// returns 0.
													condition = (c == '"' && c2 == '"');
													if (condition)
													{
														text9 = text9.Remove(0, 1);
														text9 = text9.Remove(text9.Length - 1, 1);
													}
													condition = (i == 0);
													if (condition)
													{
														subject = text9;
													}
													else
													{
														condition = (i == 1);
														if (condition)
														{
															firstDate = text9;
														}
														else
														{
															condition = (i == 2);
															if (condition)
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
								condition = (array2[0] == StringPool.ReadPooledString(10041));
								if (condition)
								{
									string text13 = string.Empty;
									string text14 = string.Empty;
									for (int j = 0; j < 2; j++)
									{
										condition = (j == 0);
										if (condition)
										{
											text13 = StringPool.ReadPooledString(10004);
										}
										else
										{
											condition = (j == 1);
											if (condition)
											{
												text13 = StringPool.ReadPooledString(10046);
											}
										}
										array2 = Regex.Split(@string, text13);
										condition = (array2.Length > 0);
										if (condition)
										{
											string text15 = array2[1];
											array2 = Regex.Split(text15, StringPool.ReadPooledString(9995));
											condition = (array2.Length > 1);
											if (condition)
											{
												string text16 = array2[1];
												array2 = Regex.Split(text16, StringPool.ReadPooledString(9998));
												condition = (array2.Length > 0);
												if (condition)
												{
													string text17 = array2[0];
													char c = text17[0];
													char c2 = text17[text17.Length - 1];
													condition = (c == '"' && c2 == '"');
													if (condition)
													{
														text17 = text17.Remove(0, 1);
														text17 = text17.Remove(text17.Length - 1, 1);
													}
													condition = (j == 0);
													if (condition)
													{
														subject = text17;
													}
													else
													{
														condition = (j == 1);
														if (condition)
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
									condition = (num != -1);
									if (condition)
									{
										firstDate = @string.Substring(num + 16, 8);
									}
									num = @string.IndexOf(StringPool.ReadPooledString(10102), 0);
									condition = (num != -1);
									if (condition)
									{
										secondDate = @string.Substring(num + 16, 8);
									}
									array2 = Regex.Split(@string, StringPool.ReadPooledString(10135));
									condition = (array2.Length > 0);
									if (condition)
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
												condition = int.TryParse(text33.Trim(), out num);
												if (condition)
												{
													flag9 = true;
												}
												try
												{
													condition = (array2[k].Length >= 2);
													if (condition)
													{
														text33 = array2[k].Substring(2, 1);
														condition = int.TryParse(text33.Trim(), out num);
														if (condition)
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
													condition = (array2[k].Length >= 6);
													if (condition)
													{
														text33 = array2[k].Substring(6, 1);
														condition = int.TryParse(text33.Trim(), out num);
														if (condition)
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
												condition = (array2[k].IndexOf(StringPool.ReadPooledString(10150), 0) == 0 && array2[k].IndexOf(StringPool.ReadPooledString(10159), 0) != 0 && !flag);
												if (condition)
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
															condition = (num3 != -1);
															if (condition)
															{
																// Reads up to 100 characters past the declared
																// length when the text after the token allows it.
																// After the escape replacements it cuts the result
																// back to num characters.
																condition = (num3 + text39.Length + num + 100 <= text32.Length);
																if (condition)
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
																condition = (text18.Length > num);
																if (condition)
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
														condition = (text18.Length <= 0);
														if (condition)
														{
															text33 = array2[k].Replace(StringPool.ReadPooledString(10150), "");
															num = 0;
															int.TryParse(text33, out num);
															condition = (num < array2[k + 1].Length);
															if (condition)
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
																condition = (text18.Length > num);
																if (condition)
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
												condition = (array2[k].IndexOf(StringPool.ReadPooledString(10189), 0) == 0 && !flag3);
												if (condition)
												{
													text33 = array2[k].Replace(StringPool.ReadPooledString(10189), "");
													num = 0;
													int.TryParse(text33, out num);
													condition = (num < array2[k + 1].Length);
													if (condition)
													{
														text28 = array2[k + 1].Substring(0, num);
														flag3 = true;
													}
												}
												else
												{
													condition = (array2[k].IndexOf(StringPool.ReadPooledString(10206), 0) == 0 && flag9 && !flag8);
													if (condition)
													{
														text33 = array2[k].Replace(StringPool.ReadPooledString(10206), "");
														num = 0;
														int.TryParse(text33, out num);
														condition = (num < array2[k + 1].Length);
														if (condition)
														{
															text19 = array2[k + 1].Substring(0, num);
															flag8 = true;
														}
													}
													else
													{
														condition = (array2[k].IndexOf(StringPool.ReadPooledString(10209), 0) == 0 && flag10 && !flag2);
														if (condition)
														{
															text33 = array2[k].Replace(StringPool.ReadPooledString(10209), "");
															num = 0;
															int.TryParse(text33, out num);
															condition = (num < array2[k + 1].Length);
															if (condition)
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
															condition = (array2[k].IndexOf(StringPool.ReadPooledString(10214), 0) == 0 && flag10 && !flag4);
															if (condition)
															{
																text33 = array2[k].Replace(StringPool.ReadPooledString(10214), "");
																num = 0;
																int.TryParse(text33, out num);
																condition = (num < array2[k + 1].Length);
																if (condition)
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
																condition = (array2[k].IndexOf(StringPool.ReadPooledString(10219), 0) == 0 && flag10 && !flag6);
																if (condition)
																{
																	text33 = array2[k].Replace(StringPool.ReadPooledString(10219), "");
																	num = 0;
																	int.TryParse(text33, out num);
																	condition = (num < array2[k + 1].Length);
																	if (condition)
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
																	condition = (array2[k].IndexOf(StringPool.ReadPooledString(10232), 0) == 0 && flag9 && !flag5);
																	if (condition)
																	{
																		text33 = array2[k].Replace(StringPool.ReadPooledString(10235), "");
																		num = 0;
																		int.TryParse(text33, out num);
																		condition = (num < array2[k + 1].Length);
																		if (condition)
																		{
																			text29 = array2[k + 1].Substring(0, num);
																			flag5 = true;
																		}
																	}
																	else
																	{
																		condition = (array2[k].IndexOf(StringPool.ReadPooledString(10238), 0) == 0 && flag11 && !flag7);
																		if (condition)
																		{
																			text33 = array2[k].Replace(StringPool.ReadPooledString(10238), "");
																			num = 0;
																			int.TryParse(text33, out num);
																			condition = (num < array2[k + 1].Length);
																			if (condition)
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
										condition = (text34.Length == 0 && text19.Length > 0);
										if (condition)
										{
											text34 = text19;
										}
										string text35 = firstDate;
										string text36 = secondDate;
										condition = (firstDate.Length == 0 && text20.Length > 0);
										if (condition)
										{
											text35 = text20;
										}
										condition = (secondDate.Length == 0 && text21.Length > 0);
										if (condition)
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
											condition = flag6;
											if (condition)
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
										condition = (dateTimeString.Length > 0);
										if (condition)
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
										condition = (text14.Length > 0);
										if (condition)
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
										condition = flag3;
										if (condition)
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
										condition = (text18.Length > 0);
										if (condition)
										{
											item.Body = text18;
										}
										// A status that matches none of the five pooled names
										// leaves Status unchanged.
										condition = (text31.Length > 0);
										if (condition)
										{
											condition = (text31 == StringPool.ReadPooledString(10270));
											if (condition)
											{
												item.Status = Aspose.Email.Mapi.MapiTaskStatus.InProgress;
											}
											else
											{
												condition = (text31 == StringPool.ReadPooledString(10279));
												if (condition)
												{
													item.Status = Aspose.Email.Mapi.MapiTaskStatus.Complete;
												}
												else
												{
													condition = (text31 == StringPool.ReadPooledString(10288));
													if (condition)
													{
														item.Status = Aspose.Email.Mapi.MapiTaskStatus.Waiting;
													}
													else
													{
														condition = (text31 == StringPool.ReadPooledString(10303));
														if (condition)
														{
															item.Status = Aspose.Email.Mapi.MapiTaskStatus.NotStarted;
														}
														else
														{
															condition = (text31 == StringPool.ReadPooledString(10312));
															if (condition)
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
				bool condition = !File.Exists(filePath);
				if (!condition)
				{
					byte[] array = File.ReadAllBytes(filePath);
					string @string = Encoding.UTF8.GetString(array);
					try
					{
						string[] array2 = Regex.Split(@string, StringPool.ReadPooledString(9986));
						condition = (array2.Length > 0);
						if (condition)
						{
							string text = array2[1];
							array2 = Regex.Split(text, StringPool.ReadPooledString(9995));
							condition = (array2.Length > 1);
							if (condition)
							{
								string text2 = array2[1];
								array2 = Regex.Split(text2, StringPool.ReadPooledString(9998));
								condition = (array2.Length > 0);
								if (condition)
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
						condition = (array2.Length > 0);
						if (condition)
						{
							string text3 = array2[1];
							array2 = Regex.Split(text3, StringPool.ReadPooledString(9995));
							condition = (array2.Length > 1);
							if (condition)
							{
								string text4 = array2[1];
								array2 = Regex.Split(text4, StringPool.ReadPooledString(9998));
								condition = (array2.Length > 0);
								if (condition)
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
						condition = (array2.Length > 0);
						if (condition)
						{
							string text5 = array2[1];
							array2 = Regex.Split(text5, StringPool.ReadPooledString(9995));
							condition = (array2.Length > 1);
							if (condition)
							{
								string text6 = array2[1];
								array2 = Regex.Split(text6, StringPool.ReadPooledString(9998));
								condition = (array2.Length > 0);
								if (condition)
								{
									string text7 = string.Empty;
									string text8 = array2[0];
									// When the value was split into more than two pieces, the
									// pieces before the last are joined. The opening quote is then
									// removed and the final character dropped.
									int num = array2.Length - 1;
									condition = (num > 1);
									if (condition)
									{
										text7 = array2[num];
									}
									else
									{
										text7 = array2[0];
									}
									condition = (text8[0] == '"' && text7[text7.Length - 1] == '"');
									if (condition)
									{
										condition = (num == 1);
										if (condition)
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
												condition = (i == 0);
												if (condition)
												{
													text9 = text8.Remove(0, 1);
												}
											}
											text9 = text9.Remove(text9.Length - 1, 1);
											text8 = text9;
										}
									}
									condition = (text8.Length > 0);
									if (condition)
									{
										// One leading and one trailing slash are removed, so
										// "/a/b/" becomes "a/b".
										condition = (text8[0] == '/');
										if (condition)
										{
											text8 = text8.Remove(0, 1);
										}
										condition = (text8[text8.Length - 1] == '/');
										if (condition)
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
				bool condition = !fileInfo.Exists;
				if (condition)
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
