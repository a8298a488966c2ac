using System.IO;
using ZalriLio.SQL.Shared;
using Xunit;

public class ExecutionBlockTests
{
	[Theory]
	[InlineData(EncodingType.Unicode, 0xFF)]
	[InlineData(EncodingType.UTF8, 0xEF)]
	[InlineData(EncodingType.ASCII, 'C')]
	public void SaveToFileWritesEveryBlockAndReadsBackTheSameText(EncodingType encodingType, int firstByte)
	{
		string file = Path.GetTempFileName();
		try
		{
			using (ExecutionBlock block = new ExecutionBlock())
			{
				block.AddBlock("CREATE TABLE t (a int)\r\n");
				block.AddBlock("INSERT INTO t VALUES (1)\r\nINSERT INTO t VALUES (2)");
				block.SaveToFile(file, encodingType);

				Assert.Equal("CREATE TABLE t (a int)\r\nGO\r\nINSERT INTO t VALUES (1)\r\nINSERT INTO t VALUES (2)\r\nGO\r\n", block.ToString());
				Assert.Equal(block.ToString(), File.ReadAllText(file));
				Assert.Equal(firstByte, File.ReadAllBytes(file)[0]);
			}
		}
		finally
		{
			File.Delete(file);
		}
	}
}
