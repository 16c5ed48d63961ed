/* Stands in for the native libraries CPro2DBase.OCC.Core.dll and CPro2DBase.OCC.Algo.1.dll that
 * 032 imports with DllImport. The model block of the managed stand-in (NativeModel.cs) holds its
 * data-model handle slot at offset 0; curves and their elements are the kernel's geometry, which
 * the stand-in does not hold: there is none to find, and nothing needs an upgrade. */
#include <stddef.h>

void *dataModelNative(void **theModel) { return theModel == NULL ? NULL : *theModel; }
void *dataModel(void **theModel) { return theModel == NULL ? NULL : *theModel; }
unsigned int modelHandleIsNull(void **theModel) { return theModel == NULL || *theModel == NULL; }
unsigned int isUpgradeRequired(void *theModel) { return 0; }
void *curve(void *theCurve) { return NULL; }
unsigned int curveIsNull(void *theCurve) { return 1; }
void *findElement(void *theCurve, int theId) { return NULL; }
void *nextElement(void *theElement) { return NULL; }
int isClosed(void *theCurve, double theTolerance) { return 0; }
void splitClosedCurveAtElement(void *theCurve, void *theElement) { }
int splitCurveAtElement(void *theCurve, void *theElement, void *theFirst, void *theSecond) { return 0; }
void unsetIntersectionDone(void *theCurve) { }
unsigned int isIntermediateToElement(void *theFirst, void *theSecond, double theTolerance) { return 0; }
