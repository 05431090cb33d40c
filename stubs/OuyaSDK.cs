// OUYA console SDK stand-in: not the console, only the members that the scripts call (controllers,
// the console's events and the store), plus the few that the example and the tests drive it with.
// The store answers unpaid: a purchase always fails, and the receipts are only those a test adds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace tv.ouya.console.api {
	public class OuyaController {
		public const int BUTTON_O = 96, BUTTON_A = 97, BUTTON_U = 99, BUTTON_Y = 100, BUTTON_L1 = 102, BUTTON_R1 = 103;
		public const int BUTTON_DPAD_UP = 19, BUTTON_DPAD_DOWN = 20;
		public const int AXIS_LS_X = 0, AXIS_LS_Y = 1;

		public class ButtonData {
			public string buttonName;
		}

		// the name of the constant, less "BUTTON_"
		public static ButtonData getButtonData(int button) {
			foreach (var field in typeof(OuyaController).GetFields()) {
				if (field.Name.StartsWith("BUTTON_") && (int)field.GetValue(null) == button) {
					return new ButtonData { buttonName = field.Name.Substring(7) };
				}
			}
			return null;
		}
	}
}

public class OuyaSDK {
	public interface IMenuAppearingListener { void OuyaMenuAppearing(); }
	public interface IPauseListener { void OuyaOnPause(); }
	public interface IResumeListener { void OuyaOnResume(); }
	public interface IRequestGamerInfoListener {
		void RequestGamerInfoOnSuccess(String uuid, String username);
		void RequestGamerInfoOnFailure(int errorCode, String errorMessage);
		void RequestGamerInfoOnCancel();
	}
	public interface IRequestProductsListener {
		void RequestProductsOnSuccess(List<Product> products);
		void RequestProductsOnFailure(int errorCode, String errorMessage);
		void RequestProductsOnCancel();
	}
	public interface IRequestPurchaseListener {
		void RequestPurchaseOnSuccess(Product product);
		void RequestPurchaseOnFailure(int errorCode, String errorMessage);
		void RequestPurchaseOnCancel();
	}
	public interface IRequestReceiptsListener {
		void RequestReceiptsOnSuccess(List<Receipt> receipts);
		void RequestReceiptsOnFailure(int errorCode, String errorMessage);
		void RequestReceiptsOnCancel();
	}

	public class Product { }
	public class Purchasable { public string productId; }
	public class Receipt { public string identifier; }

	// what the store holds for this gamer; starts empty
	public static List<Receipt> receipts = new List<Receipt>();

	static List<(Type, object)> listeners = new List<(Type, object)>();
	static void Listen<T>(T listener, bool on) {
		if (on) {
			listeners.Add((typeof(T), listener));
		} else {
			listeners.Remove((typeof(T), listener));
		}
	}
	static List<T> Listeners<T>() {
		return listeners.Where(l => l.Item1 == typeof(T)).Select(l => (T)l.Item2).ToList();
	}

	public static void registerMenuAppearingListener(IMenuAppearingListener l) { Listen(l, true); }
	public static void unregisterMenuAppearingListener(IMenuAppearingListener l) { Listen(l, false); }
	public static void registerPauseListener(IPauseListener l) { Listen(l, true); }
	public static void unregisterPauseListener(IPauseListener l) { Listen(l, false); }
	public static void registerResumeListener(IResumeListener l) { Listen(l, true); }
	public static void unregisterResumeListener(IResumeListener l) { Listen(l, false); }
	public static void registerRequestGamerInfoListener(IRequestGamerInfoListener l) { Listen(l, true); }
	public static void unregisterRequestGamerInfoListener(IRequestGamerInfoListener l) { Listen(l, false); }
	public static void registerRequestProductsListener(IRequestProductsListener l) { Listen(l, true); }
	public static void unregisterRequestProductsListener(IRequestProductsListener l) { Listen(l, false); }
	public static void registerRequestPurchaseListener(IRequestPurchaseListener l) { Listen(l, true); }
	public static void unregisterRequestPurchaseListener(IRequestPurchaseListener l) { Listen(l, false); }
	public static void registerRequestReceiptsListener(IRequestReceiptsListener l) { Listen(l, true); }
	public static void unregisterRequestReceiptsListener(IRequestReceiptsListener l) { Listen(l, false); }

	// the console's own events
	public static void menuAppearing() { Listeners<IMenuAppearingListener>().ForEach(l => l.OuyaMenuAppearing()); }
	/// <summary>
	/// Here the host's menu, pause and resume commands raise these events, where on the console the
	/// system raises them.
	/// </summary>
	public static void pause() { Listeners<IPauseListener>().ForEach(l => l.OuyaOnPause()); }
	public static void resume() { Listeners<IResumeListener>().ForEach(l => l.OuyaOnResume()); }

	public static void requestPurchase(Purchasable purchasable) {
		// Each purchase listener gets failure code -1, where the console's store would ask the
		// gamer to pay.
		Listeners<IRequestPurchaseListener>().ForEach(l => l.RequestPurchaseOnFailure(-1, "not paid for: " + purchasable.productId));
	}

	public static void requestReceipts() {
		Listeners<IRequestReceiptsListener>().ForEach(l => l.RequestReceiptsOnSuccess(receipts.ToList()));
	}

	public static class OuyaInput {
		// the frame in which each (controller, button, down) happened, and each stick's axes
		static Dictionary<(int, int, bool), int> changes = new Dictionary<(int, int, bool), int>();
		static Dictionary<(int, int), float> axes = new Dictionary<(int, int), float>();

		// takes effect in the next frame
		public static void SetButton(int player, int button, bool down) { changes[(player, button, down)] = Time.frameCount + 1; }
		public static void SetAxis(int player, int axis, float value) { axes[(player, axis)] = value; }

		static bool Changed(int player, int button, bool down) {
			return changes.TryGetValue((player, button, down), out int frame) && frame == Time.frameCount;
		}
		public static bool GetButtonDown(int player, int button) { return Changed(player, button, true); }
		public static bool GetButtonUp(int player, int button) { return Changed(player, button, false); }
		/// <summary>
		/// No controller stands behind these values: an axis reads what the host last set, or 0 if
		/// nothing was set.
		/// </summary>
		public static float GetAxis(int player, int axis) { return axes.TryGetValue((player, axis), out float v) ? v : 0; }
	}
}
