/*
 * Registers this layer's preference parameters, ids 2000 through 2086, on myPrefController after
 * the inherited registration has run. The override first lets the base classes add their own
 * entries. It then passes 1424 to eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.elnGWykU8 to decide
 * whether to go on, and calls XCFlIRONFwILH9JqHXiT with this instance. Only after that does it add
 * the 87 entries of this layer. Each entry pairs an id with a name and a description, both
 * returned by eddZd7xLc calls keyed by long constants, and with one scope: Device, User, Machine
 * or Factory. Every entry goes through the static registerParameter helper, which casts the
 * controller to PreferencesController and forwards the values unchanged.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    public sealed partial class UILogicController : GALDELIO.CPro2DBase.UI.UILogicController
    {
        /// <summary>
        /// Overrides the base registration step and is reached through the virtual
        /// registerParameters of the 2D base controller. The MethodImpl NoInlining option tells the
        /// JIT never to inline this override into a caller, so it always runs as its own stack
        /// frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void registerParameters()
        {
            // The base layers' parameters (language, user level, layout...) are registered first,
            // as the 2D base layer does. When the guard's check fails, the method returns with
            // none of this layer's parameters registered, so any code that looks up an id from the
            // range below must cope with it being absent. Nothing of this layer is registered
            // partially: either every entry below is added or none is.
            base.registerParameters();
            // The check runs only after base.registerParameters has finished, so the base layers'
            // entries stay registered even on the early return below. The bool result of this call
            // alone decides whether this layer adds anything.
            if (!eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.elnGWykU8(1424))
            {
                // Returning here skips both the XCFlIRONFwILH9JqHXiT call and every
                // registerParameter call below, so ids 2000 to 2086 are not added for this
                // instance when the check fails.
                return;
            }

            // Runs once per registerParameters call, after the guard passes and before the first
            // entry is added. It therefore happens on every path that registers this layer's
            // entries and on none that returns early.
            XCFlIRONFwILH9JqHXiT(this);

            // The Device block starts here: 21 entries covering ids 2000 to 2020, each exactly
            // once, added in the order 2016-2020, 2008-2012, 2000-2007, 2013, 2015, 2014. C#
            // evaluates arguments left to right, so on each call the name key (110816 here) is
            // resolved before the description key (110834). The scope comes from the last argument
            // of each call, not from the id.
            registerParameter(myPrefController, 2016, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110816L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110834L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2017, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110864L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110882L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2018, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110922L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110940L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2019, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(110998L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111028L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2020, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111094L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111124L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            // Ids 2008 to 2012 follow in numeric order. The key constants grow from call to call
            // in listing order rather than id order, so a key pair has to be read from its own
            // call and cannot be worked out from the id.
            registerParameter(myPrefController, 2008, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111190L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111220L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2009, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111264L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111294L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2010, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111338L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111368L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2011, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111420L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111450L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2012, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111488L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111518L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            // Ids 2000 to 2007 come next, which makes the lowest Device ids the 11th to 18th
            // entries added.
            registerParameter(myPrefController, 2000, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111558L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111588L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2001, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111628L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111658L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2002, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111686L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111716L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2003, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111750L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111780L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2004, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111812L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111842L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2005, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111870L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111900L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2006, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111930L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(111960L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2007, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112010L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112040L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            // The last three Device entries run 2013, 2015, 2014. Nothing in this method checks
            // for a repeated id; how a duplicate is handled is left to
            // PreferencesController.RegisterParameter, so a new entry must use an id not already
            // listed here.
            registerParameter(myPrefController, 2013, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112082L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112112L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2015, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112156L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112186L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            registerParameter(myPrefController, 2014, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112216L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112246L), GALDELIO.Core.UI.Common.ParameterScope.Device);
            // User scope starts here with ids 2022 to 2025, and 2021 closes this run, giving the
            // five ids 2021 to 2025. From this call on, only the scope argument changes; the
            // controller, the helper and the pair of eddZd7xLc keys stay the same.
            registerParameter(myPrefController, 2022, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112276L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112306L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2023, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112342L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112372L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2024, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112408L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112438L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2025, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112474L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112504L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2021, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112552L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112582L), GALDELIO.Core.UI.Common.ParameterScope.User);
            // A Machine block of four entries, added as 2027, 2028, 2029, 2026, so ids 2026 to
            // 2029 are all covered. It splits the User ids into two runs, 2021 to 2025 and 2030 to
            // 2082.
            registerParameter(myPrefController, 2027, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112610L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112640L), GALDELIO.Core.UI.Common.ParameterScope.Machine);
            registerParameter(myPrefController, 2028, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112690L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112720L), GALDELIO.Core.UI.Common.ParameterScope.Machine);
            registerParameter(myPrefController, 2029, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112770L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112800L), GALDELIO.Core.UI.Common.ParameterScope.Machine);
            registerParameter(myPrefController, 2026, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112850L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112880L), GALDELIO.Core.UI.Common.ParameterScope.Machine);
            // The second User run begins here: 53 entries for ids 2030 to 2082. Each call passes
            // its own distinct pair of keys unchanged to eddZd7xLc; nothing in this method reads
            // or compares the keys.
            registerParameter(myPrefController, 2030, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112922L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112952L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2031, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(112998L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113028L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2032, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113074L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113104L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2033, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113152L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113182L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2034, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113230L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113260L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2035, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113290L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113306L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2036, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113342L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113358L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2037, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113390L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113406L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2038, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113452L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113468L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2039, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113510L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113526L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2040, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113566L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113582L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2041, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113618L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113634L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2042, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113676L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113692L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2043, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113732L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113748L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2044, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113788L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113804L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2045, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113846L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113862L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2046, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113898L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113914L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2047, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113960L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(113976L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2048, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114026L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114042L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2049, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114084L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114100L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2050, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114126L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114142L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2051, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114178L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114194L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2052, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114224L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114240L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2053, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114266L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114282L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2054, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114314L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114330L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2055, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114362L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114378L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2056, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114414L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114430L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2057, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114470L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114486L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2058, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114520L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114536L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2059, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114590L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114606L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2060, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114644L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114660L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2061, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114710L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114726L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2062, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114756L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114772L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2063, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114802L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114818L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2064, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114842L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114858L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2065, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114882L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114898L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2066, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114922L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114938L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2067, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114978L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(114994L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2068, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115048L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115064L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2069, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115104L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115120L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2070, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115168L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115184L), GALDELIO.Core.UI.Common.ParameterScope.User);
            // 2072 is added before 2071. Each entry is registered under its id argument, not its
            // position, so both ids still get their own name, description and User scope.
            registerParameter(myPrefController, 2072, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115242L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115258L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2071, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115298L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115314L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2073, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115358L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115374L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2074, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115408L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115424L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2075, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115478L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115494L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2076, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115526L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115542L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2077, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115572L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115588L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2078, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115612L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115628L), GALDELIO.Core.UI.Common.ParameterScope.User);
            // 2080 comes before 2079, like the 2072 and 2071 pair above; each keeps its own key
            // pair.
            registerParameter(myPrefController, 2080, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115680L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115696L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2079, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115730L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115746L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2081, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115784L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115800L), GALDELIO.Core.UI.Common.ParameterScope.User);
            registerParameter(myPrefController, 2082, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115828L), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115844L), GALDELIO.Core.UI.Common.ParameterScope.User);

            // The name for the four Factory entries is fetched once into text and reused, so
            // eddZd7xLc(115892L) runs a single time instead of four. These four entries therefore
            // share one name and differ only in their id and description.
            string text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115892L);
            // Factory scope covers ids 2083 to 2086, in numeric order, each with its own
            // description key (115930, 115968, 116008, 116072). These are the final calls, so past
            // the guard the method adds 87 entries in all: 21 Device, 58 User, 4 Machine and 4
            // Factory.
            registerParameter(myPrefController, 2083, text, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115930L), GALDELIO.Core.UI.Common.ParameterScope.Factory);
            registerParameter(myPrefController, 2084, text, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115968L), GALDELIO.Core.UI.Common.ParameterScope.Factory);
            registerParameter(myPrefController, 2085, text, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(116008L), GALDELIO.Core.UI.Common.ParameterScope.Factory);
            registerParameter(myPrefController, 2086, text, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(116072L), GALDELIO.Core.UI.Common.ParameterScope.Factory);
        }

        /// <summary>
        /// Takes the controller as object and casts it to PreferencesController on every call. A
        /// value of any other type throws InvalidCastException at the first entry, and a null value
        /// leads to NullReferenceException. It is static and holds no state. It forwards id, name,
        /// description and scope as given, with no check of its own for a repeated id or an empty
        /// or null string.
        /// </summary>
        private static void registerParameter(object controller, int id, string name, string description, GALDELIO.Core.UI.Common.ParameterScope scope)
        {
            ((PreferencesController)controller).RegisterParameter(id, name, description, scope);
        }
    }
}
