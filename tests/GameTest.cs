using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Each test: a fresh save folder and a fresh engine world, played through the host's commands.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string mSave = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		protected readonly StringWriter mOut = new StringWriter();
		internal Player mPlayer;

		protected GameTest()
		{
			mPlayer = new Player(mSave, mOut);
			mPlayer.Reset();
		}

		protected UserInfoManager User { get { return SingletonTemplete<UserInfoManager>.Instance; } }

		/// <summary>Starts the game from Base and leaves the intro for the main menu.</summary>
		internal void Start(bool toMain = true)
		{
			mPlayer.Start();
			if (toMain) {
				Run("click Base onClickIntro Base/mIntro");
			}
		}

		/// <summary>Runs typed commands and returns what they printed.</summary>
		internal string Run(params string[] commands)
		{
			int from = mOut.GetStringBuilder().Length;
			foreach (string command in commands) {
				mPlayer.Run(command);
			}
			return mOut.ToString().Substring(from);
		}

		internal static T Get<T>(string path) { return Player.Find(path).GetComponent<T>(); }

		internal static string Text(string path) { return Get<UILabel>(path).text; }

		internal static bool Active(string path) { return Player.Find(path).activeInHierarchy; }

		public void Dispose()
		{
			Assert.Empty(World.Exceptions);
			World.Reset(mSave);
			Directory.Delete(mSave, true);
		}
	}
}
