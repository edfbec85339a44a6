/*
 * Base for insert commands; it throws when the selection lies outside the main text story, for
 * example in a header.
 */
using System;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	internal abstract class InsertCommand : WordAppCommand
	{
		protected void ValidateStoryType(C<Selection> selection)
		{
			if (selection.Com.StoryType != WdStoryType.wdMainTextStory)
			{
				throw new ApplicationException(SR.CanNotInsertOutsideDocument);
			}
		}
	}
}
