/*
 * Loads the word and phrase lists of three modules through the GetExamData singleton and checks
 * their sizes, that no field is null and that no English text is empty. A second test checks that
 * loading a phrase list leaves the word count.
 */
using Xunit;

public class GetExamDataTests
{
	[Theory]
	[InlineData("Book1Module1")]
	[InlineData("Book1Module2")]
	[InlineData("Book2Module1")]
	public void EachModuleListLoadsWithAllFields(string module)
	{
		foreach (GameMode mode in new[] { GameMode.Squence, GameMode.Choice })
		{
			ExamJson exam = GetExamData.Instance.GetExam(module, mode);
			Assert.True(exam.ExamData.Count >= (mode == GameMode.Squence ? 20 : 6));
			foreach (ExamWord word in exam.ExamData)
			{
				foreach (var field in typeof(ExamWord).GetFields()) Assert.NotNull(field.GetValue(word));
				Assert.NotEqual(string.Empty, word.English);
			}
		}
	}

	[Fact]
	public void PhraseListLeavesTheWordCount()
	{
		int words = GetExamData.Instance.GetExam("Book1Module1", GameMode.Squence).ExamData.Count;
		GetExamData.Instance.GetExam("Book1Module1", GameMode.Choice);
		// ExamJsonCount is static, so it still holds the word list's count after the phrase load.
		Assert.Equal(words, GetExamData.ExamJsonCount);
	}
}
