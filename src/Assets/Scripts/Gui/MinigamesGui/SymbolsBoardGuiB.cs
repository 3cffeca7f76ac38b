/*
 * Symbols board GUI that also forwards a percentage value to a serialized TotalProgress component.
 */
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Gui;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class SymbolsBoardGuiB : SymbolsBoardGui
	{
		[SerializeField]
		private TotalProgress _totalProgress;

		public void SetTotalProgress(float percents)
		{
			_totalProgress.SetProgress(percents);
		}
	}
}
