/*
 * Command-line sample that sets Setting.ServerUrl from the first argument and signs in with a
 * fixed account. It stores the returned access token in Setting.Token, then prints the shop name
 * and each employee's name and phone. It exits with 2 when no address is given, 1 when sign-in or
 * the employee request fails, and 0 otherwise.
 */
using System;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;

namespace Example
{
    /// <summary>
    /// Signs in to the back office at the address given (the stand-in's seed account) and prints
    /// the shop's name and its employees.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Example <back-office address>");
                return 2;
            }
            Setting.ServerUrl = args[0];
            // Data is read only after IsSucc is checked: Item1 gives the shop profile and Item2
            // the access token.
            var login = LoginService.Userlogin(new L_LoginBasis { account = "13800000000", password = "123456" });
            if (!login.IsSucc)
            {
                Console.WriteLine(login.Msg);
                return 1;
            }
            Setting.Token = login.Data.Item2.access_token;
            Console.WriteLine("店铺: " + login.Data.Item1.sv_us_name);

            var employees = EmployeeService.GetEmployeePageList(Setting.Token);
            if (!employees.IsSucc)
            {
                Console.WriteLine(employees.Msg);
                return 1;
            }
            foreach (var employee in employees.Data)
                Console.WriteLine("员工: {0} {1}", employee.sp_salesclerk_name, employee.sp_salesclerk_phone);
            return 0;
        }
    }
}
