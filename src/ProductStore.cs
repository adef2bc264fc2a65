/*
 * Wraps IAP.ProductPurchaser in a singleton MonoBehaviour that exposes initialization, purchase
 * and restore as PseudoRx observables. Each operation hands its observer to a coroutine. The
 * coroutine hooks handlers onto the shared purchaser, starts the operation and polls once per
 * frame until a handler marks it finished, then unhooks the handlers. Initialize must be called
 * before Purchase or RestorePurchases, because those use the purchaser without creating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;


public class ProductStore : SingletonMonoBehaviour<ProductStore> {

	IAP.ProductPurchaser purchaser;
	public bool IsInitialized { get { return (purchaser != null && purchaser.IsInitialized); } }
	static Action<string> pd;

	public PseudoRx.IObservable<PseudoRx.Unit> Initialize( IAP.ProductInfo[] products, string googlePlayPublicKey = null ) {

		if( purchaser == null ) purchaser = new IAP.ProductPurchaser();

		// WaitForInitialize runs after the purchaser exists but before its Initialize call, so the
		// InitializeFailed handler is attached in time to report a failure.
		var observable = WaitForInitialize();

		purchaser.Logger = (string s) => UnityEngine.Debug.Log( s );
		purchaser.Initialize( products, googlePlayPublicKey );
		return observable;
	}

	public PseudoRx.IObservable<PurchaseContext> Purchase( string productId ) {
		return new PseudoRx.Subject<PurchaseContext>( x => {
			StartCoroutine( PurchaseCore( productId, x ) );
		} );
	}


	IEnumerator PurchaseCore( string productId, PseudoRx.IObserver<PurchaseContext> observer ) {
		bool terminated = false;

		// Result starts as Complete. A subscriber may set it to another value during OnNext; in
		// that case terminated stays false, the coroutine keeps waiting and the purchase stays
		// pending.
		purchaser.PurchaseProcessHandler = ( e ) => {
			var context = new PurchaseContext( e );

			observer.OnNext( context );
			terminated = context.Result == PurchaseProcessingResult.Complete;
			return context.Result;
		};

		Action<Product, PurchaseFailureReason> failureHandler = ( p, reason ) => {
			terminated = true;
			observer.OnError( new PurchaseException( p, reason ) );
		};
		purchaser.PurchaseFailed += failureHandler;

		purchaser.Purchase( productId );

		// Checked once per frame; it ends on a completed purchase or a failure, after which both
		// handlers are detached so a later purchase gets its own.
		while( terminated == false ) { yield return null; }

		purchaser.PurchaseProcessHandler = null;
		purchaser.PurchaseFailed -= failureHandler;
	}

	public PseudoRx.IObservable<bool> RestorePurchases() {
		return new PseudoRx.Subject<bool>( x => {
			StartCoroutine( RestorePurchasesCore( x ) );
		} );
	}

	IEnumerator RestorePurchasesCore( PseudoRx.IObserver<bool> observer ) {
		bool terminated = false;

		Action<bool> finishHandler = ( result ) => {
			terminated = true;
			observer.OnNext( result );
		};

		purchaser.RestoreFinished += finishHandler;

		purchaser.RestorePurchases();

		while( terminated == false ) { yield return null; }

		purchaser.RestoreFinished -= finishHandler;
	}


	public PseudoRx.IObservable<PseudoRx.Unit> WaitForInitialize() {
		var subj = new PseudoRx.Subject<PseudoRx.Unit>( x => {
			StartCoroutine( WaitForInitializeCore( x ) );
		} );

		// With no purchaser there is no failure event to hook, so only the polling in
		// WaitForInitializeCore can finish this observable.
		if( purchaser != null ) {
			purchaser.InitializeFailed += ( x ) => {
				subj.OnError( new PurchaserInitializeException( x ) );
			};
		}

		return subj;
	}


	IEnumerator WaitForInitializeCore( PseudoRx.IObserver<PseudoRx.Unit> observer ) {
		while( IsInitialized == false ) { yield return null; }
		observer.OnNext( PseudoRx.Unit.Default );
	}
}

public class PurchaseContext {
	public PurchaseEventArgs EventArgs { get; private set; }
	public PurchaseProcessingResult Result { get; set; }

	public PurchaseContext( PurchaseEventArgs e ) {
		this.Result = PurchaseProcessingResult.Complete;
		this.EventArgs = e;
	}
}

public class PurchaserInitializeException : Exception {
	public InitializationFailureReason Reason { get; private set; }
	public PurchaserInitializeException( InitializationFailureReason reason ) :
	base( string.Format( "Purchase Initialization Failed: InitializationFailureReason: {0}", reason ) ) {
		Reason = reason;
	}
}

public class PurchaseException : Exception {
	public Product Product { get; private set; }
	public PurchaseFailureReason Reason { get; private set; }

	public PurchaseException( Product p, PurchaseFailureReason reason ) :
	base( string.Format( "OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, reason ) ) {
		this.Product = p;
		this.Reason = reason;
	}
}
