using UnityEngine;
using UnityEngine.UI;

namespace TorraRen {
	public class Result : MonoBehaviour {
		public Text scoreText;
		public Text bestText;

		/// <summary>
		/// The best score is kept in PlayerPrefs and raised when beaten.
		/// </summary>
		public void showScore() {
			int score = GameManager.instance.score;
			int best = PlayerPrefs.GetInt("bestScore");
			if (score > best) {
				best = score;
				PlayerPrefs.SetInt("bestScore", best);
			}
			scoreText.text = score.ToString();
			bestText.text = best.ToString();
		}
	}
}
