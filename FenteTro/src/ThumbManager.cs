using System;

using System.IO;

using System.Drawing;

using System.Xml;

namespace FenteTro
{
	/// <summary>
	/// Thumbs are cached under _DBPath on a path that mirrors the source path. A cached thumb
	/// counts as current only while its LastWriteTime equals the original's.
	/// </summary>
	public class ThumbManager : IXMLExportImport
	{
		public enum ThumbStatus
		{
			Original, Original_Missing, DB_File,
			Created , Creation_Failed,
			Refreshed , Refresh_Failed,
			Retrieved, Waiting
		}

		// Default values
		public const int _default_BG_R = 255;
		public const int _default_BG_G = 255;
		public const int _default_BG_B = 255;
		public const int _default_width = 100;
		public const int _default_height = 100;

		// values
		public int _BG_R = _default_BG_R;
		public int _BG_G = _default_BG_G;
		public int _BG_B = _default_BG_B;
		public int _width = _default_width;
		public int _height = _default_height;

		// Thumb DB Path
		public string _DBPath = new DirectoryInfo("Thumb DB").FullName;

		// counter
		public ThumbStatus_Counter _Counter1 = new ThumbStatus_Counter();
		/// <summary>
		/// Every outcome is added to both counters.
		/// </summary>
		public ThumbStatus_Counter _Counter2 = new ThumbStatus_Counter();

		/// <summary>
		/// Only a Waiting result leads to creation. Waiting is then taken back, as the threaded
		/// path does, so the thumb counts once, as Created or Refreshed.
		/// </summary>
		public string GetThumb(string sourcePath, bool getOriginal, out ThumbStatus status)
		{
			string retPath = GetExistingThumb(sourcePath, getOriginal, out status);
			if (status == ThumbStatus.Waiting)
			{
				_Counter1.Add(ThumbStatus.Waiting, -1);
				_Counter2.Add(ThumbStatus.Waiting, -1);
				return CreateThumb(sourcePath, out status);
			}
			return retPath;
		}

		/// <summary>
		/// The order of checks matters. A missing original wins over getOriginal, and getOriginal
		/// wins over the DB check, so each call yields exactly one counted status.
		/// </summary>
		public string GetExistingThumb(string sourcePath, bool getOriginal, out ThumbStatus status)
		{
			FileInfo file_org = new FileInfo(sourcePath);
			if (!file_org.Exists)
			{
				status = ThumbStatus.Original_Missing;
				_Counter1.Add(status);
				_Counter2.Add(status);
				return sourcePath;
			}
			if (getOriginal)
			{
				status = ThumbStatus.Original;
				_Counter1.Add(status);
				_Counter2.Add(status);
				return sourcePath;
			}
			// A file already under _DBPath is itself a thumb. It is returned as it is, so no thumb
			// is made of a thumb. The separator keeps a sibling such as "Thumb DB 2" out.
			if ((file_org.Directory.FullName + @"\").StartsWith(_DBPath + @"\"))
			{
				// The "original" is in DB
				status = ThumbStatus.DB_File;
				_Counter1.Add(status);
				_Counter2.Add(status);
				return sourcePath;
			}

			// It is the original file

			FileInfo file_db = new FileInfo(_DBPath + @"\" + sourcePath.Replace(":", ""));

			// Example: C:\Pics\a.jpg maps to _DBPath\C\Pics\a.jpg. Equal write times hold only
			// because CreateThumb copies the original's time onto the thumb after writing it.
			if (file_db.Exists && (file_org.LastWriteTime == file_db.LastWriteTime))
			{
				status = ThumbStatus.Retrieved;
				_Counter1.Add(status);
				_Counter2.Add(status);
				return file_db.FullName;
			}

			// No existing Thumb OR
			// Thumb is (NOT EXIST) OR (a different version of the original)

			status = ThumbStatus.Waiting;
			_Counter1.Add(status);
			_Counter2.Add(status);
			return sourcePath;
		}

		//
		// called only after confirming that it is not in the DB (which means it's not a DB-file or retrievable from DB).
		// simply create the file
		//
		public string CreateThumb(string sourcePath, out ThumbStatus status)
		{
			FileInfo file_org = new FileInfo(sourcePath);
			FileInfo file_db = new FileInfo(_DBPath + @"\" + sourcePath.Replace(":", ""));
			DirectoryInfo dir_db = new DirectoryInfo(file_db.Directory.FullName);

			// The mirrored folders usually do not exist yet for a new source folder.
			if (!dir_db.Exists)
				dir_db.Create();

			// Created and Refreshed differ only in the status counted. ResizeImage overwrites in
			// both cases.
			if (!file_db.Exists)
			{
				// no existing file
				if (ResizeImage(file_org.FullName, file_db.FullName))
				{
					// writing OK
					status = ThumbStatus.Created;
					_Counter1.Add(status);
					_Counter2.Add(status);

					// copy the modification time to equalize them
					file_db.LastWriteTime = file_org.LastWriteTime;
				}
				else
				{
					// writing Failed
					status = ThumbStatus.Creation_Failed;
					_Counter1.Add(status);
					_Counter2.Add(status);
					return sourcePath;
				}
			}
			else
			{
				// already an existing file
				if (ResizeImage(file_org.FullName, file_db.FullName))
				{
					// writing OK
					status = ThumbStatus.Refreshed;
					_Counter1.Add(status);
					_Counter2.Add(status);

					// copy the modification time to equalize them
					file_db.LastWriteTime = file_org.LastWriteTime;
				}
				else
				{
					// writing Failed
					status = ThumbStatus.Refresh_Failed;
					_Counter1.Add(status);
					_Counter2.Add(status);
					return sourcePath;
				}
			}

			return file_db.FullName;
		}

		//
		// resize_image (source_path_with_file_name, destiny_path_with_file_name)
		//
		private bool ResizeImage(string inPath, string outPath)
		{
			// This stops a thumb from being written over its own source.
			if (inPath == outPath)
				return false;

			try
			{
				using (Image source = new Bitmap(inPath))
				using (Image image = FixedSize(source, _width, _height, System.Drawing.Color.FromArgb(_BG_R, _BG_G, _BG_B))) // Resize the original image to represent thumb size
					image.Save(outPath, System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			catch (Exception e)
			{
				Console.WriteLine("ResizeImage Error From " + inPath + " to " + outPath + "\r\n" + e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// This fits the whole image inside Width x Height and centres it, with the spare band
		/// filled with bgColor. Example: a 400x200 source into 100x100 gives ratios 0.25 and 0.5.
		/// The smaller, 0.25, is used, so the image is drawn 100x50 at y = (100-50)/2 = 25.
		/// </summary>
		private System.Drawing.Image FixedSize(System.Drawing.Image imgPhoto, int Width, int Height, System.Drawing.Color bgColor)
		{
			int sourceWidth = imgPhoto.Width;
			int sourceHeight = imgPhoto.Height;
			int sourceX = 0;
			int sourceY = 0;
			int destX = 0;
			int destY = 0;

			float nPercent = 0;
			float nPercentW = 0;
			float nPercentH = 0;

			nPercentW = ((float)Width / sourceWidth);
			nPercentH = ((float)Height / sourceHeight);
			// The smaller ratio keeps both sides inside the target. Only the axis with spare room
			// gets an offset.
			if (nPercentH < nPercentW)
			{
				nPercent = nPercentH;
				// Convert.ToInt16 rounds the half-margin to the nearest whole number instead of
				// truncating it.
				destX = System.Convert.ToInt16((Width - (sourceWidth * nPercent)) / 2);
			}
			else
			{
				nPercent = nPercentW;
				destY = System.Convert.ToInt16((Height - (sourceHeight * nPercent)) / 2);
			}

			int destWidth = (int)(sourceWidth * nPercent);
			int destHeight = (int)(sourceHeight * nPercent);

			// 24bpp has no alpha channel, so the padding is the solid colour from Clear.
			Bitmap bmPhoto = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			// The fixed 96 dpi gives every thumb the same resolution whatever the source carried.
			bmPhoto.SetResolution(96f, 96f);

			Graphics grPhoto = Graphics.FromImage(bmPhoto);
			grPhoto.Clear(bgColor);
			grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			grPhoto.DrawImage(imgPhoto,
				new Rectangle(destX, destY, destWidth, destHeight),
				new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
				GraphicsUnit.Pixel);

			grPhoto.Dispose();
			return bmPhoto;
		}

		//
		// create_empty_thumb (destiny_path_with_file_name)
		//
		public void CreateEmptyThumb(string outPath)
		{
			if (!new FileInfo(outPath).Directory.Exists)
				new FileInfo(outPath).Directory.Create();

			Image image = FixedSize_Empty(_width, _height, System.Drawing.Color.FromArgb(_BG_R, _BG_G, _BG_B)); // Create an empty image of thumb size
			image.Save(outPath, System.Drawing.Imaging.ImageFormat.Jpeg);
			image.Dispose();
		}

		private System.Drawing.Image FixedSize_Empty(int Width, int Height, System.Drawing.Color bgColor)
		{
			Bitmap bmPhoto = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmPhoto.SetResolution(96f, 96f);

			Graphics grPhoto = Graphics.FromImage(bmPhoto);
			grPhoto.Clear(bgColor);

			grPhoto.Dispose();
			return bmPhoto;
		}

		//
		// IXMLExportImport methods
		//
		#region IXML Import and Export Implementation

		public override string ToString()
		{
			return ExportXML();
		}

		/// <summary>
		/// The element order here must match the fixed read order in ImportXML.
		/// </summary>
		public string ExportXML()
		{
			string xml = "<ThumbManager>\r\n";

			xml += "<!-- Set it to negative value for default value. -->\r\n";
			xml += "<!-- RGB can be set from 0 to 255. -->\r\n";

			xml += "<_BG_R>" + _BG_R + "</_BG_R>\r\n";
			xml += "<_BG_G>" + _BG_G + "</_BG_G>\r\n";
			xml += "<_BG_B>" + _BG_B + "</_BG_B>\r\n";
			xml += "<_width>" + _width + "</_width>\r\n";
			xml += "<_height>" + _height + "</_height>\r\n";
			xml += "<_DBPath>" + System.Security.SecurityElement.Escape(_DBPath) + "</_DBPath>\r\n";	// NOT IMPORTED

			xml += "</ThumbManager>\r\n";
			return xml;
		}

		/// <summary>
		/// Elements are read in a fixed order, and a missing or reordered one throws. The finally
		/// block still applies any values parsed before the failure. Negative values keep the
		/// current setting, as do colours above 255. Width and height need only be non-negative.
		/// </summary>
		public void ImportXML(XmlTextReader reader)
		{
			int temp_BG_R = -1;
			int temp_BG_G = -1;
			int temp_BG_B = -1;
			int temp_width = -1;
			int temp_height = -1;

			try
			{
				reader.ReadStartElement("ThumbManager");

				reader.ReadStartElement("_BG_R");
				temp_BG_R = int.Parse(reader.ReadString());
				reader.ReadEndElement();

				reader.ReadStartElement("_BG_G");
				temp_BG_G = int.Parse(reader.ReadString());
				reader.ReadEndElement();

				reader.ReadStartElement("_BG_B");
				temp_BG_B = int.Parse(reader.ReadString());
				reader.ReadEndElement();

				reader.ReadStartElement("_width");
				temp_width = int.Parse(reader.ReadString());
				reader.ReadEndElement();

				reader.ReadStartElement("_height");
				temp_height = int.Parse(reader.ReadString());
				reader.ReadEndElement();

				// simply reads and ignores
				reader.ReadStartElement("_DBPath");
				reader.ReadString();
				reader.ReadEndElement();

				reader.ReadEndElement();
			}
			finally
			{
				if (temp_BG_R > -1 && temp_BG_R <= 255)
					_BG_R = temp_BG_R;
				if (temp_BG_G > -1 && temp_BG_G <= 255)
					_BG_G = temp_BG_G;
				if (temp_BG_B > -1 && temp_BG_B <= 255)
					_BG_B = temp_BG_B;
				if (temp_width > -1)
					_width = temp_width;
				if (temp_height > -1)
					_height = temp_height;
			}
		}

		#endregion

		/// <summary>
		/// _DBPath is left unchanged.
		/// </summary>
		public void ResetToDefault()
		{
			_BG_R = _default_BG_R;
			_BG_G = _default_BG_G;
			_BG_B = _default_BG_B;
			_width = _default_width;
			_height = _default_height;
		}

		/// <summary>
		/// There is no range check here. Outside 0–255, Color.FromArgb throws, which ResizeImage
		/// reports as a failed write and CreateEmptyThumb passes on.
		/// </summary>
		public void SetBGColor(int R, int G, int B)
		{
			_BG_R = R;
			_BG_G = G;
			_BG_B = B;
		}
	}
}
