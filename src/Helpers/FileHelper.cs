/*
 * Wraps file-system and network calls for the rest of the program, turning most failures into
 * false, empty results or silent no-ops instead of exceptions. Methods that write call
 * prepareToWriteFile first so the parent directory exists. compress and decompress share one
 * container format: a text list of relative paths, each followed by a backquote, then one gzip
 * blob per file, with a seven-character marker after the list and after each blob. decompress
 * needs getVLCollectionBlocks, getFileNamesFromBlock and getBlockIndexes to find the same
 * boundaries, and uses gzipFile and ungzipFile for each file's data.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using System.Net;
namespace VL1 {
	namespace Helpers {
		public class FileHelper {

			public static bool writeFile(string path, string payload) {
				try {
					prepareToWriteFile(path);
					System.IO.File.WriteAllText(path, payload);
					return true;
				} catch (Exception) { return false; }
			}
			/// <summary>
			/// An empty string is returned both for a missing or unreadable file and for an empty
			/// one, so callers cannot tell these apart.
			/// </summary>
			public static string readFile(string path) {
				try { 
					return System.IO.File.ReadAllText(path); 
				} catch (Exception) { return ""; }
			}
			public static bool writeFile(string path, byte[] payload) {
				try {
					prepareToWriteFile(path);
					System.IO.File.WriteAllBytes(path, payload);
					return true;
				} catch (Exception) { return false; }
			}
			/// <summary>
			/// File.Copy is called without overwrite, so an existing target makes it throw and the
			/// copy is silently skipped.
			/// </summary>
			public static void copyFile(string path, string newPath) {
				try {
					prepareToWriteFile(newPath);
					File.Copy(path, newPath);
				} catch (Exception) { }
			}
			public static byte[] readFileToByteArray(string path) {
				try {
					prepareToWriteFile(path);
					return System.IO.File.ReadAllBytes(path); 
				} catch (Exception) { return new byte[0]; }
			}
			/// <summary>
			/// Creates the directory that parentPath returns; if that fails, it recurses one level
			/// up and retries once, and a second failure is ignored.
			/// </summary>
			public static void prepareToWriteFile(string path) {
				if (!Directory.Exists(parentPath(path))) { try { Directory.CreateDirectory(parentPath(path)); } catch(Exception) { try { prepareToWriteFile(parentPath(path)); Directory.CreateDirectory(parentPath(path)); } catch(Exception) { } } }
			}
			/// <summary>
			/// For a path ending in a separator, GetFileName gives an empty string, so the
			/// directory name plus a backslash is returned instead: C:\a\b\ gives b\.
			/// </summary>
			public static String getFileName(String path) {
				String s = Path.GetFileName(path);
				if (s.CompareTo("") == 0) { return new System.IO.DirectoryInfo(path).Name + "\\"; }
				return s;
			}
			/// <summary>
			/// Cuts getFileName's result off the end: C:\a\f.txt gives C:\a\ and C:\a\b\ also gives
			/// C:\a\; a path no longer than its name comes back unchanged.
			/// </summary>
			public static String parentPath(String path) {
				String fn = getFileName(path);
				if (fn.Length < path.Length) { String s = path.Substring(0, path.Length - fn.Length); return s; }
				return path;
			}
			/// <summary>
			/// Takes the second-to-last piece after splitting on both separators, so it expects a
			/// trailing separator: C:\x\dir\ gives dir.
			/// </summary>
			public static string getName(string path) { char[] separators = { '/', '\\' }; string[] r = path.Split(separators); return r[r.Length-2]; }
			/// <summary>
			/// newPath is joined to getName directly, so it needs a trailing separator: moving
			/// C:\x\dir\ into D:\y\ gives D:\y\dir.
			/// </summary>
			public static bool moveDir(string oldPath, string newPath) {
				try { 
					Directory.Move(oldPath, newPath + getName(oldPath)); 
					return true;
				} catch (Exception) { return false; }
			}
			/// <summary>
			/// Each recursive call has its own catch, so a subdirectory that cannot be read adds an
			/// empty array while the other results still come back.
			/// </summary>
			public static string[] listFiles(string dirName, bool includeSubDirs) {
				try {
					string[] files = Directory.GetFiles(dirName);
					string[] subDirs = Directory.GetDirectories(dirName);
					Vector Toret = new Vector();
					Toret.add(files);
					if (includeSubDirs) { for (int i = 0; i < subDirs.Length; i++) { Toret.add(listFiles(subDirs[i], true)); } }
					return Toret.toStringArray();
				} catch (Exception) { return new string[0]; }
			}
			public static void delDir(string dirName) {
				try {
					Directory.Delete(dirName, true);
				} catch (Exception) { }
			}
			public static void delFile(string path) {
				try { File.Delete(path); } catch (Exception) { }
			}
			/// <summary>
			/// Plain prefix removal with a case-sensitive StartsWith: C:\d\a.txt relative to C:\d\
			/// gives a.txt, and a path without that prefix is returned whole.
			/// </summary>
			public static string pathRelativeTo(string path, string relativeTo) { if (path.StartsWith(relativeTo)) { return path.Substring(relativeTo.Length); } return path; }
			public static bool compress(string dirToCompress, string locationOfCompressedFile) {
				FileStream compressedFile = null;
				try {
					//make file
					compressedFile = new FileStream(locationOfCompressedFile, FileMode.Create);
					//now write file list
					StringBuilder sb = new StringBuilder();
					// Names are stored relative to dirToCompress, so without a trailing separator
					// on it every stored name would start with one.
					string[] fileList = listFiles(dirToCompress, true);
					for (int i = 0; i < fileList.Length; i++) { sb.Append(pathRelativeTo(fileList[i], dirToCompress)); sb.Append("`"); }
					sb.Append("EOBlocK");
					// stringToByteArray converts each character with Convert.ToByte, which throws
					// for characters above 255, so such a name makes compress return false.
					byte[] fl = stringToByteArray(sb.ToString());
					// After the list, each file's gzip bytes are written followed by the
					// seven-byte marker, so an archive of N files holds N+1 markers.
					compressedFile.Write(fl, 0, fl.Length);
					//now write each file
					for (int i = 0; i < fileList.Length; i++) { byte[] gz = gzipFile(fileList[i]); compressedFile.Write(gz, 0, gz.Length); compressedFile.Write(stringToByteArray("EOBlocK"),0,7); }
					//close
					compressedFile.Close();
					return true;
				} catch (Exception) { return false; } finally { if (compressedFile != null) { compressedFile.Close(); } }
			}
			//DECOMPRESS
			public static bool decompress(string zipFile, string dirToDecompressTo) {
				FileStream fs = null;
				//do this the lazy way...
				try {
					//first split into blocks to get file list
					string[] fileBlocks = getVLCollectionBlocks(readFile(zipFile)), fileList;
					if (fileBlocks.Length <= 0) { return false; } //if 0, failed.
					//now get file list
					fileList = getFileNamesFromBlock(fileBlocks[0]);
					if (fileBlocks.Length - 1 != fileList.Length) { return false; } //if array lengths dont match, then failed.
					//get byte stream
					fs = new FileStream(zipFile, FileMode.Open);
					// The text split above gives no byte offsets, so the stream is scanned for
					// marker positions; entry i runs from index i plus the seven marker bytes up
					// to index i+1.
					int[] blockIndexes = getBlockIndexes(fs);
					//decompress each file
					for (int i = 0; i < fileList.Length; i++) {
						string target = dirToDecompressTo + fileList[i];
						// Entries whose full path resolves outside the destination, for example
						// through .. segments, are skipped instead of written.
						if (!isInsideFolder(target, dirToDecompressTo)) { continue; }
						fs.Position = (blockIndexes[i] + 7);
						ungzipFile(target, fs, blockIndexes[i + 1] - (blockIndexes[i] + 7));
					}
					//close reader
					fs.Close();
					return true;
				} catch (Exception) { return false; } finally { if (fs != null) { fs.Close(); } }
			}
			/// <summary>
			/// A separator is added to the resolved root before the prefix test, so C:\out does not
			/// also accept C:\output\x; the comparison ignores case and any resolution error counts
			/// as outside.
			/// </summary>
			private static bool isInsideFolder(string path, string folder) {
				try {
					string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
					if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString())) { root += Path.DirectorySeparatorChar; }
					return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
				} catch (Exception) { return false; }
			}
			private static string[] getVLCollectionBlocks(string file) { string[] separators = { "EOBlocK" }; return file.Split(separators, StringSplitOptions.RemoveEmptyEntries); }
			public static string[] getFileNamesFromBlock(string block) { char[] separators = { '`' }; return block.Split(separators, StringSplitOptions.RemoveEmptyEntries); }
			/// <summary>
			/// leaveOpen is true so the MemoryStream stays readable after Close, which flushes the
			/// gzip trailer before the bytes are copied out.
			/// </summary>
			public static byte[] gzipFile(string fileName) {
				try {
					byte[] ret, fileContents = readFileToByteArray(fileName);
					MemoryStream ms = new MemoryStream();
					GZipStream ss = new GZipStream(ms, CompressionMode.Compress, true);
					ss.Write(fileContents, 0, fileContents.Length);
					ss.Close();
					ret = new byte[ms.Length];
					ms.Position = 0;
					ms.Read(ret, 0, ret.Length);
					return ret;
				} catch (Exception) { return new byte[0]; }
			}
			/// <summary>
			/// Copies exactly length bytes from the current position into memory before
			/// decompressing, so the caller must set compressedData.Position first; a failure is
			/// swallowed and may leave the target partly written.
			/// </summary>
			public static void ungzipFile(string pathToUnzipTo, System.IO.FileStream compressedData, int length) {
				FileStream destination = null;
				try {
					MemoryStream destinationMemoryStream = new MemoryStream();
					for (int i = 0; i < length; i++) { destinationMemoryStream.WriteByte((byte)compressedData.ReadByte()); }
					destinationMemoryStream.Position = 0;
					GZipStream ss = new GZipStream(destinationMemoryStream, CompressionMode.Decompress);
					//make file
					prepareToWriteFile(pathToUnzipTo);
					// A file already there is replaced whole, however long it was.
					destination = new FileStream(pathToUnzipTo, FileMode.Create);
					int byteFromFile;
					DateTime start = DateTime.Now;
					while ((byteFromFile = ss.ReadByte()) != -1) { destination.WriteByte((byte)byteFromFile); }
					ss.Close();
					destination.Close();
					DateTime now = DateTime.Now;
					Console.WriteLine("It took " + (now.Ticks - start.Ticks) + " something to load " + pathToUnzipTo);
				} catch (Exception) { } finally { if (destination != null) { destination.Close(); } }
			}
			
			/// <summary>
			/// Builds a new array one element longer with the low byte of chr appended: [1,2] with
			/// 3 gives [1,2,3]; main itself is not changed.
			/// </summary>
			public static byte[] growByteArray(byte[] main, int chr) {
				byte[] ret = new byte[main.Length + 1];
				for (int i = 0; i < main.Length; i++) { ret[i] = main[i]; }
				ret[main.Length] = (byte)chr;
				return ret;
			}
			public static byte[] stringToByteArray(string s) { byte[] toret = new byte[s.Length]; for(int i=0;i<toret.Length;i++) { toret[i] = Convert.ToByte(s[i]); } return toret; }
			public static void printByteArray(byte[] array) { for (int i = 0; i < array.Length; i++) { } }
			/// <summary>
			/// Reads the whole stream from position 0 and records the start of each match of a
			/// fixed seven-byte sequence; the bound Length-6 keeps i+6 in range and after a match i
			/// jumps past it.
			/// </summary>
			public static int[] getBlockIndexes(FileStream file) {
				file.Position = 0; byte[] bytes = new byte[file.Length]; file.Read(bytes, 0, bytes.Length);
				Index ret = new Index();
				for (int i = 0; i < bytes.Length - 6; i++) { if (bytes[i] == 69 && bytes[i + 1] == 79 && bytes[i + 2] == 66 && bytes[i + 3] == 108 && bytes[i + 4] == 111 && bytes[i + 5] == 99 && bytes[i + 6] == 75) { ret.add(i); i += 7; } }
				return ret.toArray();
			}
			/// <summary>
			/// Creates the parent directory, then copies the response byte by byte into a file that
			/// replaces any existing one.
			/// </summary>
			public static bool downloadFile(string address, string locationToSaveTo) {
				Stream dataStream = null;
				FileStream fileToBeSaved = null;
				try {
					//prepare
					prepareToWriteFile(locationToSaveTo);
					//download
					WebRequest request = WebRequest.Create(address);
					dataStream = request.GetResponse().GetResponseStream();
				//save to file
					fileToBeSaved = new FileStream(locationToSaveTo, FileMode.Create);
					int byteFromString;
					while((byteFromString = dataStream.ReadByte()) != -1) { fileToBeSaved.WriteByte((byte)byteFromString); }
				//end
					dataStream.Close();
					fileToBeSaved.Close();
					return true;
				} catch (Exception theException) { if (theException.Message.EndsWith("because it is being used by another process.")) { return true; } return false; }
				finally { if (dataStream != null) { dataStream.Close(); } if (fileToBeSaved != null) { fileToBeSaved.Close(); } }
			}
		}
	}
}
