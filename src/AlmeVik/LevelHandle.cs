/*
 * Stores per-level unlock progress and best scores in PlayerPrefs and mirrors them in the levels
 * array, shared through instance. Awake loads every level, unlocks the first and rewrites the star
 * thresholds. Level indices passed in are zero-based, while PlayerPrefs keys use the one-based
 * number. setLevelScore saves a new best score and turns a score into a 0 to 3 star result by
 * comparing it with those thresholds.
 */
using UnityEngine;

namespace AlmeVik
{
	/// <summary>
	/// Serializable, so the public levels array can appear in the Inspector; levelProgress is -1
	/// when nothing is stored yet.
	/// </summary>
	[System.Serializable]
	public class LevelInfo
	{
		public int levelProgress;
		public int userScore;
	}

	public class LevelHandle : MonoBehaviour
	{
		// Singleton
		public static LevelHandle instance;

		// PUBLIC ATTRIBUTE
		public int levelNumbs;

		// PRIVATE ATTRIBUTE
		private string levelText = "Level";
		private string scoreText = "Score";
		private string userScoreText = "UserScore";
		public LevelInfo[] levels;
		private int counter;

		//Awake
		private void Awake()
		{
			// Set on every Awake, so the most recent LevelHandle becomes instance.
			instance = this;
			initLevel();
			setValues();
		}

		/// <summary>
		/// Runs on every Awake and overwrites the thresholds under keys of the form Score + star +
		/// Star + level number; for example, Score2Star1 is 150. Only levels 1 and 2 get nonzero
		/// values, so on levels 3 to 20 any score of 0 or more earns 3 stars.
		/// </summary>
		private void setValues(){      
			PlayerPrefs.SetInt(scoreText +"1Star"+ 1, 100);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 1, 150);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 1, 200);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 2, 150);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 2, 200);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 2, 300);

			PlayerPrefs.SetInt(scoreText +"1Star"+ 3, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 3, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 3, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 4, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 4, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 4, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 5, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 5, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 5, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 6, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 6, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 6, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 7, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 7, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 7, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 8, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 8, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 8, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 9, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 9, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 9, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 10, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 10, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 10, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 11, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 11, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 11, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 12, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 12, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 12, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 13, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 13, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 13, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 14, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 14, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 14, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 15, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 15, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 15, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 16, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 16, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 16, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 17, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 17, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 17, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 18, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 18, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 18, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 19, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 19, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 19, 0);
			
			PlayerPrefs.SetInt(scoreText +"1Star"+ 20, 0);
			PlayerPrefs.SetInt(scoreText +"2Star"+ 20, 0);
			PlayerPrefs.SetInt(scoreText +"3Star"+ 20, 0);
		}

		private void initLevel()
		{
			// levelNumbs must be at least 1, because level 0 is read after the loop.
			levels = new LevelInfo[levelNumbs];
			for (counter = 0; counter < levelNumbs; counter++)
			{
				levels[counter] = new LevelInfo();
				// Missing keys read as -1 progress and 0 score.
				levels[counter].levelProgress = PlayerPrefs.GetInt(levelText + (counter + 1), -1);
				levels[counter].userScore = PlayerPrefs.GetInt(userScoreText + (counter + 1), 0);
			}

			// On a fresh save this raises level 0 from -1 to 0, which unlocks it.
			if (getLevelCompletion(0) == -1) saveLevelCompeletion(0, 0);
		}

		public int getLevelCompletion(int level)
		{
			return levels[level].levelProgress;
		}

		public void saveLevelCompeletion(int level, int complete)
		{
			// Progress only rises: an equal or lower value changes nothing and writes nothing.
			if (levels[level].levelProgress < complete)
			{
				levels[level].levelProgress = complete;
				PlayerPrefs.SetInt(levelText + (level + 1), complete);
				PlayerPrefs.Save();
			}
		}

		public int getScore(int level, int star)
		{
			// getScore(0, 2) reads Score2Star1, which setValues sets to 150; a missing key gives
			// 0.
			return PlayerPrefs.GetInt(scoreText +star+"Star"+(level+1), 0);
		}

		/// <summary>
		/// Sets the level score.
		/// </summary>
		/// <returns>The level score 0 = FAIL, 1 = 1 STAR COMPLETE, 2 = 2 STAR COMPLETE, 3 = 3 STAR COMPLETE.</returns>
		/// <param name="level">Level.</param>
		/// <param name="score">Score.</param>
		public int setLevelScore(int level, int score)
		{
			// Keeps only the best score, and saves it as saveLevelCompeletion does.
			if (score > PlayerPrefs.GetInt(userScoreText + (level + 1), 0))
			{
				PlayerPrefs.SetInt(userScoreText + (level + 1), score);
				levels[level].userScore = score;
				PlayerPrefs.Save();
			}

			// Example for level 0: a score of 160 is not below 100 or 150 but is below 200, so 2
			// is returned.
			if (score < getScore(level, 1)) return 0;
			if (score < getScore(level, 2)) return 1;
			if (score < getScore(level, 3)) return 2;
			return 3;
		}

		public void reset()
		{         
			// Resets memory and PlayerPrefs together. The final saveLevelCompeletion(0, 0) unlocks
			// level 0 again, and its PlayerPrefs.Save also writes out the changes made in this
			// loop.
			for (counter = 0; counter < levelNumbs; counter++)
			{
				PlayerPrefs.SetInt(levelText + (counter + 1), -1);
				levels[counter].levelProgress = -1;

				PlayerPrefs.SetInt(userScoreText + (counter + 1), 0);
				levels[counter].userScore = 0;
			}
			saveLevelCompeletion(0,0);
		}
	}
}
