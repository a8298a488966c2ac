/*
 * Subclasses CommonArguments with only a private constructor, so no outside code can instantiate
 * it.
 */
using ZalriLio.CommandLine.Common;

internal class CommonArgumentsHolder : CommonArguments
{
	private CommonArgumentsHolder()
    {
    }

}
