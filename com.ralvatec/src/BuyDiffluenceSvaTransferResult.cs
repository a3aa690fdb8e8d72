/*
 * Carries a recharge request's result as two public strings: a return code and all of the returned
 * parameters.
 */
using System;

namespace com.ralvatec
{
    /**
    * 充值request返回对象
    *
    * 业务类型 {@link CtUtil#CMD_BUY_DIFFLUENCE_SVA}
    */
    public class BuyDiffluenceSvaTransferResult
    {
        public String ReturnCode;
        public String ReturnAllPara;

        /// <summary>
        /// Stores both values unchecked, so either field may be null.
        /// </summary>
        public BuyDiffluenceSvaTransferResult(String returnCode, String returnAllPara)
        {
            this.ReturnCode = returnCode;
            this.ReturnAllPara = returnAllPara;
        }
    }
}
