/*
 * Stands in as the pressure controller when no pressure unit is connected. Construction clears the
 * air-sealing application setting. Both state queries report Disabled with OK. Both switch calls
 * accept only a request for Disabled.
 */
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;



namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
{
    using Enumerations = GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>
    /// どのような圧力装置にも接続さていない状態の定義
    /// </summary>
    public class Pressure_None : Pressure
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="thePritalio">プロトマットへのリンク</param>
        public Pressure_None(PritalioController thePritalio)
            : base(thePritalio)
        {
            // Clears the air-sealing application setting as soon as this controller is built, so
            // the setting agrees with there being no unit to seal with.
            Properties.Settings.Default.AirSealing = false;
        }

        /// <summary>
        /// エアークッションの接続状態を取得する
        /// </summary>
        /// <param name="theState">エアークッションの接続状態</param>
        /// <returns>操作の実行結果</returns>
        public override Enumerations.Result GetAirCushionState(out SwitchState theState)
        {
            // The out value is fixed and nothing is queried, so this call returns OK in every
            // case.
            theState = SwitchState.Disabled;

            return Enumerations.Result.OK;
        }

        /// <summary>
        /// エアークッションの接続状態切り替える
        /// </summary>
        /// <param name="theState">エアークッションの新しい接続状態</param>
        /// <returns>操作の実行結果</returns>
        public override Enumerations.Result SwitchAirCushion(SwitchState theState)
        {
            // A request for Disabled already holds and returns OK. Any other state cannot be
            // reached and returns FAILED without changing anything.
            if (theState == SwitchState.Disabled)
            {
                return Enumerations.Result.OK;
            }

            return Enumerations.Result.FAILED;
        }

        /// <summary>
        /// エアーシーリングの接続状態切り替える
        /// </summary>
        /// <param name="theState">エアーシーリングの新しい接続状態</param>
        /// <returns>操作の実行結果</returns>
        public override Enumerations.Result SwitchAirSealing(SwitchState theState)
        {
            // Same rule as the air cushion: Disabled succeeds and does nothing, and every other
            // value returns FAILED.
            if (theState == SwitchState.Disabled)
            {
                return Enumerations.Result.OK;
            }

            return Enumerations.Result.FAILED;
        }

        /// <summary>
        /// エアーシーリングの接続状態を取得する
        /// </summary>
        /// <param name="theState">エアーシーリングの接続状態</param>
        /// <returns>操作の実行結果</returns>
        public override Enumerations.Result GetAirSealingState(out SwitchState theState)
        {
            theState = SwitchState.Disabled;

            return Enumerations.Result.OK;
        }
    }
}
