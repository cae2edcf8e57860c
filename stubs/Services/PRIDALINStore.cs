// Stand-in for the app store's billing service: it answers every purchase and restore "not paid" unless a test's own call sets answersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
	public static class PRIDALINStore
	{
		/// <summary>
		/// false: no run, start or setting changes it; only a test's own call sets it.
		/// </summary>
		public static bool answersPaid;

		static StoreAnswer answer;

		public static void Purchase(string ID, Action<bool> onAnswer)
		{
			Ask(onAnswer);
		}

		public static void Restore(string ID, Action<bool> onAnswer)
		{
			Ask(onAnswer);
		}

		/// <summary>
		/// The answer comes 1 second of game time later, as a real store takes a moment.
		/// </summary>
		static void Ask(Action<bool> onAnswer)
		{
			if (answer == null)
			{
				GameObject go = new GameObject("PRIDALINStore");
				UnityEngine.Object.DontDestroyOnLoad(go);
				answer = go.AddComponent<StoreAnswer>();
			}
			answer.waiting.Enqueue(onAnswer);
			answer.Invoke("Answer", 1.0f);
		}

		class StoreAnswer : MonoBehaviour
		{
			public Queue<Action<bool>> waiting = new Queue<Action<bool>>();

			void Answer()
			{
				waiting.Dequeue()(answersPaid);
			}
		}
	}
}
