/*
 * Checks the helper classes on their own: hex digests and their verification, a line-based save
 * file, a seekable int stream, the conversion of pixel rects to UVs, and Hermite interpolation.
 * Each test calls the helper directly and compares exact results, first setting persistentDataPath
 * or a fresh world where files are touched.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
	[Fact]
	public void HashGivesHexDigestsAndVerifiesThem()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hash.GetMD5("abc"));
		Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Hash.GetSHA("abc"));
		// Verification hashes the input and compares the result with the given digest, so changing
		// one letter of the input makes it fail.
		Assert.True(Hash.VerifyMD5("abc", "900150983cd24fb0d6963f7d28e17f72"));
		Assert.False(Hash.VerifyMD5("abd", "900150983cd24fb0d6963f7d28e17f72"));
		// PHP's sha1 gives lowercase hex.
		Assert.True(Hash.VerifySHA("abc", "a9993e364706816aba3e25717850c26c9cd0d89d"));
		Assert.False(Hash.VerifySHA("abd", "a9993e364706816aba3e25717850c26c9cd0d89d"));
	}

	[Fact]
	public void SecureFileSavesLinesAndReadsThemBackToTheEnd()
	{
		Application.persistentDataPath = TestWorld.TempFolder();
		SecureFile file = SecureFile.getInstance();
		// The file is opened, written line by line and closed before the same instance reads it
		// back.
		Assert.True(file.FileSave("lines.txt"));
		file.FileSaveString("first");
		file.FileSaveString("second");
		file.FileSaveClose();

		Assert.True(file.FileLoad("lines.txt"));
		Assert.Equal("first", file.FileLoadString());
		Assert.False(file.IsFileLoadEnd());
		Assert.Equal("second", file.FileLoadString());
		// The end flag turns true after the last line is read, and a further read returns null.
		Assert.True(file.IsFileLoadEnd());
		Assert.Null(file.FileLoadString());
		file.FileLoadClose();

		Assert.False(file.FileLoad("missing.txt"));
	}

	[Fact]
	public void JSStreamSeekSavesAndLoadsInts()
	{
		TestWorld.Fresh();
		JSStream stream = new GameObject("file").AddComponent<JSStream>();
		Assert.False(stream.FileExists());

		// Two 4-byte ints written from offset 8 fill bytes 8 to 15, so -5 sits at 12 and the file
		// ends at 16 bytes.
		Assert.True(stream.MedalFileSeekSaveStart());
		stream.StreamSeekBegin(8);
		stream.StreamSaveInt(1234);
		stream.StreamSaveInt(-5);
		stream.FileStreamEnd();
		Assert.True(stream.FileExists());

		Assert.True(stream.MedalFileSeekLoadStart());
		stream.StreamSeekBegin(12);
		Assert.Equal(-5, stream.StreamLoadInt());
		stream.StreamSeekBegin(8);
		Assert.Equal(1234, stream.StreamLoadInt());
		// The bytes before the first write read as zero, and so does a read past the end.
		stream.StreamSeekBegin(0);
		Assert.Equal(0, stream.StreamLoadInt());
		stream.StreamSeekBegin(100);
		Assert.Equal(0, stream.StreamLoadInt());
		stream.FileStreamEnd();
		Assert.Equal(16, new FileInfo(stream.FilePath()).Length);
	}

	[Fact]
	public void ConvLT2LBFlipsPixelRectsIntoUVs()
	{
		// With null the size works out as 1024: x is 256 / 1024 = 0.25, height is 32 / 1024 =
		// 0.03125, and y flips from the top as 1 - (384 + 32) / 1024 = 0.59375.
		Rect uv = Util.ConvLT2LB(new Rect(256, 384, 256, 32), null);
		Assert.Equal(0.25f, uv.x);
		Assert.Equal(0.59375f, uv.y);
		Assert.Equal(0.25f, uv.width);
		Assert.Equal(0.03125f, uv.height);
	}

	[Fact]
	public void SmoothHermiteRunsFromSourceToDestinationAndClampsTime()
	{
		var src = new Vector3(0, 0, 0);
		var dst = new Vector3(10, 4, -2);
		var pm = new Vector3(8, 0, 0);
		Assert.Equal(src, Util.SmoothHermite(src, pm, dst, pm, 0));
		Assert.Equal(dst, Util.SmoothHermite(src, pm, dst, pm, 1));
		// Time past 1 is clamped, so 3 gives the destination just as 1 does.
		Assert.Equal(dst, Util.SmoothHermite(src, pm, dst, pm, 3));
		// Halfway: the mean of the ends plus (src_pm - dst_pm) / 8.
		Vector3 mid = Util.SmoothHermite(src, pm, dst, new Vector3(0, 0, 0), 0.5f);
		// With the destination tangent at zero, the ends average to (5, 2, -1), and (8, 0, 0) / 8
		// adds 1 to x.
		Assert.Equal(new Vector3(6, 2, -1), mid);
	}
}
