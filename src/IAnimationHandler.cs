/*
 * Supplies show and hide animations as coroutine enumerators.
 */
using System.Collections;

public interface IAnimationHandler
{
	IEnumerator CoShowAnimation();

	IEnumerator CoHideAnimation();
}
