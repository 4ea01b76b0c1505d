/*
 * End-to-end checks of the running site through Browser sessions, whose users, plates and texts
 * come from NewName so that a test can pick its own rows out of older data. A typical test signs a
 * user into an area with As, creates a record by submitting a page's form, finds the record's
 * table row by its unique text, and follows the row's edit or delete action with Click. Theories
 * give each area's action names as one space-separated string read by position, because the Admin,
 * private and company pages name the same step differently.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static NordaVex.Tests.Browser;

namespace NordaVex.Tests
{
    public class SiteTests
    {
        [Fact]
        public void LandingPageHoldsTheThreeForms()
        {
            var page = new Browser().Get("/");
            // Submit later finds these forms by their action endings, so all three must be on the
            // landing page.
            foreach (var action in new[] { "Login", "SignUp", "Addfeedback" }) Assert.Contains("action=\"/Home/" + action + "\"", page);
        }

        [Theory]
        [InlineData("PrivateClient", "/PrivateClient/NewOrderPvt")]
        [InlineData("CompanyClient", "/CompanyClient/NewOrdercmpy")]
        [InlineData("Admin", "/Admin/NewOrderPvt")]
        public void LogInLandsInTheUsersArea(string area, string landing) => Assert.Equal(landing, As(area).Url);

        [Fact]
        public void SignUpThenLogInWithWrongPinOrOtherLetterCase()
        {
            var browser = new Browser();
            var name = NewName();
            Assert.Contains("Signing up! Try to log in", browser.SignUp(name, "Client"));
            Assert.Contains("Wrong! Username or password is incorrect", browser.LogIn(name, "9999"));
            Assert.Equal("/", browser.Url);
            // Logging in with the same name in upper case still succeeds, so user names are
            // matched without regard to letter case.
            browser.LogIn(name.ToUpperInvariant());
            Assert.Equal("/PrivateClient/NewOrderPvt", browser.Url);
        }

        [Fact]
        public void FeedbackIsListedAndDeleted()
        {
            var text = NewName();
            var visitor = new Browser();
            // The visitor is not logged in, so sending feedback needs no account.
            visitor.Submit(visitor.Get("/"), "Addfeedback", "name", "Eve", "email", "eve@mail.test", "message", text);
            var admin = As("Admin");
            var list = admin.Get("/Admin/Feedback");
            Assert.Contains(text, list);
            Assert.DoesNotContain(text, admin.Click(list, text, "Deletefeedback"));
        }

        [Fact]
        public void UserIsListedAndDeleted()
        {
            var name = NewName();
            new Browser().SignUp(name, "Client");
            var admin = As("Admin");
            var list = admin.Get("/Admin/User");
            Assert.Contains(name, list);
            Assert.DoesNotContain("<td>1234</td>", Row(list, name)); // the PIN is kept hashed
            // After the admin deletes the user from its row, the list no longer shows the name,
            // and a new log-in with the old PIN is refused.
            Assert.DoesNotContain(name, admin.Click(list, name, "DeleteLogin"));
            Assert.Contains("Wrong!", new Browser().LogIn(name));
        }

        // names: the new-order page and its save, then for open, pending and finished: the list, edit page, save; last the delete of a finished order
        [Theory]
        [InlineData("Admin", "NewOrderPvt NewOrderPvt_save OpenOrderPvt updateOO upDateOpen PendingOrderPvt updatePO upDatePending FinishOrderPvt updateFO upDateFinish DeleteFP")]
        [InlineData("PrivateClient", "NewOrderPvt NewOrderPvt_save OpenOrderPvt updateOO upDateOpen PendingOrderPvt updatePO upDatePending FinishOrderPvt updateFO upDateFinish DeleteFP")]
        [InlineData("Admin", "NewOrdercmpy NewOrderCmpy_save OpenOrderCmpy updateOC upDateOCompy PendingOrderCmpy updatePC upDatePCompy FinishOrderCmpy updateFC upDateFCompy DeleteCmpyFinish")]
        [InlineData("CompanyClient", "NewOrdercmpy AddCmpy OpenOrderCmpy updateOC upDateOCompy PendingOrderCmpy updatePC upDatePCompy FinishOrderCmpy updateFC upDateFCompy DeleteCmpyFinish")]
        public void OrderMovesOpenPendingFinishAndIsDeleted(string area, string names)
        {
            // Positions: 0 new-order page, 1 its save, 2 to 4 open list, edit and save, 5 to 7 the
            // same for pending, 8 to 10 for finished, 11 the delete.
            var n = names.Split(' ');
            var browser = As(area, out var user);
            var plate = NewName();
            browser.Submit(browser.Get($"/{area}/{n[0]}"), n[1], "licensePlate", plate);
            // Except after the AddCmpy save, the new order's row must show the ordering user's
            // name.
            if (n[1] != "AddCmpy") Assert.Contains(user, Row(browser.Get($"/{area}/{n[0]}"), plate));
            // Each tuple holds indexes into n and a status; for example (2, 3, 4, pending) opens
            // the open list, follows the edit action in the plate's row and saves pending, after
            // which the returned page must no longer hold the plate.
            foreach (var (list, edit, save, status) in new[] { (2, 3, 4, "pending"), (5, 6, 7, "finish") })
            {
                var page = browser.Get($"/{area}/{n[list]}");
                Assert.DoesNotContain(plate, browser.Submit(browser.Click(page, plate, n[edit]), n[save], "status", status));
            }
            var finished = browser.Get($"/{area}/{n[8]}");
            // A finished order can still be edited: its plate gains an x, and the returned
            // finished list shows the new text.
            finished = browser.Submit(browser.Click(finished, plate, n[9]), n[10], "licensePlate", plate + "x");
            Assert.Contains(plate + "x", finished);
            Assert.DoesNotContain(Mails(), m => m.Contains(user)); // only the status "Finish" mails
            // The second browser belongs to another area: Admin when a client area is tested,
            // PrivateClient when Admin is.
            foreach (var other in new[] { new Browser(), As(area == "Admin" ? "PrivateClient" : "Admin") })
            {
                other.Get($"/{area}/{n[8]}");
                Assert.Equal("/", other.Url); // a visitor or another area's user is sent to the log-in page
            }
            // The delete path, such as /Admin/DeleteFP/7, is cut out of the row and fetched with a
            // plain GET.
            Assert.Equal(HttpStatusCode.NotFound, browser.Status(Regex.Match(Row(finished, plate), $"/{area}/{n[11]}/\\d+").Value)); // a link deletes nothing
            // Click finds an action attribute in the row and so posts the row's form.
            Assert.DoesNotContain(plate, browser.Click(finished, plate, n[11]));
        }

        [Fact]
        public void FinishingAnOrderMailsItsUser()
        {
            var admin = As("Admin");
            foreach (var (area, names) in new[] { ("PrivateClient", "NewOrderPvt NewOrderPvt_save OpenOrderPvt updateOO upDateOpen FinishOrderPvt updateFO upDateFinish"),
                ("CompanyClient", "NewOrdercmpy AddCmpy OpenOrderCmpy updateOC upDateOCompy FinishOrderCmpy updateFC upDateFCompy") })
            {
                var n = names.Split(' ');
                var client = As(area, out var user);
                var plate = NewName();
                client.Submit(client.Get($"/{area}/{n[0]}"), n[1], "licensePlate", plate);
                // The admin moves the order from the open list straight to the finished list by
                // saving the status finish, with no pending step.
                admin.Submit(admin.Click(admin.Get($"/Admin/{n[2]}"), plate, n[3]), n[4], "status", "finish");
                // A second save from the finished list, with status Finish and the client's name
                // in User, is expected to produce the mail.
                var finished = admin.Submit(admin.Click(admin.Get($"/Admin/{n[5]}"), plate, n[6]), n[7], "status", "Finish", "User", user);
                Assert.Contains(plate, finished);
                var mail = Mails().Single(m => m.Contains("X-RcptTo: " + user + "@mail.test"));
                // The greeting is matched with two spaces before the name.
                Assert.Contains("Dear  " + user, mail);
            }
        }

        // names: new-order page and save, the open list, invoice page, its two saves, the invoice list, edit page and save, search, delete
        [Theory]
        [InlineData("Admin", "NewOrderPvt NewOrderPvt_save OpenOrderPvt Invoice_private SaveInovicepvt SaveInovicepvt1 MyInvoice updateInvoicePvt upDate_InvoicePvt SearchInvoicePvt DeleteInvoicePvt")]
        [InlineData("PrivateClient", "NewOrderPvt NewOrderPvt_save OpenOrderPvt Invoice_private SaveInovicepvt SaveInovicepvt1 MyInvoice InvicePvt IPvt SearchInvoicePvt DeleteInvoicePvt")]
        [InlineData("Admin", "NewOrdercmpy NewOrderCmpy_save OpenOrderCmpy Invoice_company SaveInovicecmpy SaveInvoiceCmpy1 MyInvoiceCmpy updateInvoiceCmpy upDate_InvoiceCompy SearchInvoiceCmpy DeleteInvoiceCmpy")]
        [InlineData("CompanyClient", "NewOrdercmpy AddCmpy OpenOrderCmpy Invoice_company SaveInovicecmpy SaveInvoiceCmpy1 MyInvoiceCmpy updateInvoiceCmpy upDate_InvoiceCompy SearchInvoiceCmpy DeleteInvoiceCmpy")]
        public void InvoiceIsMadeFromAnOrderEditedFoundAndDeleted(string area, string names)
        {
            // Positions: 0 and 1 new order and save, 2 open list, 3 invoice page, 4 and 5 its two
            // saves, 6 invoice list, 7 and 8 edit and save, 9 search, 10 delete.
            var n = names.Split(' ');
            var browser = As(area);
            var plate = NewName();
            var invoice = NewName();
            browser.Submit(browser.Get($"/{area}/{n[0]}"), n[1], "licensePlate", plate);
            var form = browser.Click(browser.Get($"/{area}/{n[2]}"), plate, n[3]);
            // The order number is the first cell of the plate's row: for <tr><td>42</td>,
            // splitting on <td> and cutting at the next < gives 42.
            var orderNo = Row(browser.Get($"/{area}/{n[2]}"), plate).Split("<td>")[1].Split('<')[0];
            // The second save, sent with a throwaway invoice number, lands on the finished list,
            // whose name is the open list's with Open replaced by Finish, as in FinishOrderPvt.
            browser.Submit(form, n[5], "InvoiceNo", NewName());
            Assert.Equal($"/{area}/{n[2].Replace("Open", "Finish")}", browser.Url);
            // The same invoice page is posted again, through the first save, with the kept number
            // and dates, and the invoice list comes back.
            var list = browser.Submit(form, n[4], "InvoiceNo", invoice, "InvoiceDate", "2026-12-10", "ExpDate", "2027-01-09");
            Assert.Contains($"<td>{orderNo}</td>", Row(list, invoice));
            list = browser.Submit(browser.Click(list, invoice, n[7]), n[8], "InvoiceDate", "2026-12-11");
            Assert.Contains("2026-12-11", Row(list, invoice));
            // A search with the edited invoice date as a finds the invoice, and the next line
            // shows that the date it had before no longer does.
            Assert.Contains(invoice, browser.Get($"/{area}/{n[9]}?a=2026-12-11&b=2027-01"));
            Assert.DoesNotContain(invoice, browser.Get($"/{area}/{n[9]}?a=2026-12-10&b=2027-01"));
            Assert.DoesNotContain(invoice, browser.Click(list, invoice, n[10]));
        }

        // names: the add page and its save, the list, edit page and save, search, delete; the field searched as "a"
        [Theory]
        [InlineData("Admin", "PrivateService AddservicePvt ServiceListPvt updateSerPvt upDatePvt Searchc DeleteServicePvt", "chooseCategory")]
        [InlineData("PrivateClient", "PrivateService AddservicePvt ServiceListPvt updateSerPvt upDatePvt Searchc DeleteServicePvt", "chooseCategory")]
        [InlineData("Admin", "CompanyService AddserviceCmpy ServiceListCmpy updateSerCmpy upDateCompy Searchd DeleteServiceCmpy", "chooseCategory")]
        [InlineData("CompanyClient", "CompanyService AddserviceCmpy ServiceListCmpy updateSerCmpy upDateCompy Searchd DeleteServiceCmpy", "chooseCategory")]
        [InlineData("Admin", "PrivateClient AddclientPvt ClientListPvt update upDate1 Searcha DeleteClientPvt", "firstName")]
        [InlineData("Admin", "CompanyClient AddclientCmpy ClientListCmpy updateCmpy upDateClient Searchb DeleteClientCmpy", "orgNo")]
        public void RecordIsAddedListedEditedFoundAndDeleted(string area, string names, string field)
        {
            // Positions: 0 and 1 add page and save, 2 list, 3 and 4 edit page and save, 5 search,
            // 6 delete; field is the one that gets the unique value.
            var n = names.Split(' ');
            var browser = As(area);
            var value = NewName();
            var searched = new[] { "chooseServiceType", "chooseService", "serviceName", "companyName", "contactPerson", "lastName", "email", "licensePlate", "phone", "phoneNo" };
            // Each name in searched is sent as v, then field gets the unique value and priceVAT
            // gets 1.5; names that the form does not hold are sent too.
            browser.Submit(browser.Get($"/{area}/{n[0]}"), n[1], searched.SelectMany(f => new[] { f, "v" }).Concat(new[] { field, value, "priceVAT", "1.5" }).ToArray());
            Assert.Equal($"/{area}/{n[0]}", browser.Url);
            var list = browser.Submit(browser.Click(browser.Get($"/{area}/{n[2]}"), value, n[3]), n[4], field, value + "x");
            Assert.Contains(value + "x", list);
            var query = $"/{area}/{n[5]}?a={value}x&b=&c=&d=&e=";
            Assert.Contains(value + "x", browser.Get(query));
            // With b set to text that no record holds, the search returns an empty JSON array, so
            // b narrows the result as well.
            Assert.Equal("[]", browser.Get(query.Replace("&b=", "&b=nothing")));
            Assert.DoesNotContain(value, browser.Click(list, value, n[6]));
        }

        [Fact]
        public void OrderReportFindsOrdersWithTheirCategoryPrices()
        {
            var admin = As("Admin");
            var category = NewName();
            var plate = NewName();
            // The private and the company order share the plate and the random category and differ
            // only by chassis number, P1 or C1.
            admin.Submit(admin.Get("/Admin/NewOrderPvt"), "NewOrderPvt_save", "licensePlate", plate, "chassiNo", "P1", "serviceCategory", category);
            admin.Submit(admin.Get("/Admin/NewOrdercmpy"), "NewOrderCmpy_save", "licensePlate", plate, "chassiNo", "C1", "serviceCategory", category);
            // Each order type gets a service in the same category, priced 111 for private and 222
            // for company, so the price in the result shows which list matched.
            admin.Submit(admin.Get("/Admin/PrivateService"), "AddservicePvt", "chooseCategory", category, "priceVAT", "111");
            admin.Submit(admin.Get("/Admin/CompanyService"), "AddserviceCmpy", "chooseCategory", category, "priceVAT", "222");
            // Each case gives the area asking, the clitype sent and the text expected: the chassis
            // number followed by a z array holding that category's price, or false when a client
            // area asks for the other type or the type is Other.
            foreach (var (area, type, found) in new[] { ("Admin", "Private", "\"P1\",\"z\":[{\"priceVAT\":111}]"), ("Admin", "Company", "\"C1\",\"z\":[{\"priceVAT\":222}]"),
                ("PrivateClient", "Private", "\"P1\",\"z\":[{\"priceVAT\":111}]"), ("PrivateClient", "Company", "false"),
                ("CompanyClient", "Company", "\"C1\",\"z\":[{\"priceVAT\":222}]"), ("CompanyClient", "Private", "false"), ("Admin", "Other", "false") })
            {
                var browser = As(area);
                Assert.Contains("action=\"/" + area + "/SearchResult\"", browser.Get($"/{area}/OrderReport"));
                Assert.Contains(found, browser.Get($"/{area}/SearchResult?a={category}&clitype={type}&b={plate}&c="));
            }
        }

        [Theory, InlineData("Admin"), InlineData("PrivateClient"), InlineData("CompanyClient")]
        public void CarPagesLinkToTheirBuyForm(string area)
        {
            var browser = As(area);
            foreach (var (list, buy) in new[] { ("SellPurchase", "Buy1"), ("SellPurchaseOld", "Buy") })
            {
                // Car links are anchors that open a paragraph; each list must hold 12 of them, and
                // each car page must link to the area's buy form.
                var cars = System.Text.RegularExpressions.Regex.Matches(browser.Get($"/{area}/{list}"), "<p><a href=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(12, cars.Count);
                foreach (var car in cars) Assert.Contains($"href=\"/{area}/{buy}\"", browser.Get(car));
            }
        }

        [Theory, InlineData("Admin"), InlineData("PrivateClient"), InlineData("CompanyClient")]
        public void BuyRequestsAndAdsReachTheAdminLists(string area)
        {
            var browser = As(area, out var user);
            var name = NewName();
            browser.Submit(browser.Get($"/{area}/Buy1"), "AddNC", "Name", name + "n");
            browser.Submit(browser.Get($"/{area}/Buy"), "AddOC", "Name", name + "o", "carModel", "Swift");
            var ads = browser.Submit(browser.Get($"/{area}/Ad"), "Addad", "Title", name + "a");
            // Only the private area's ad page is checked for the new ad right after saving.
            if (area == "PrivateClient") Assert.Contains(name + "a", ads);
            Assert.Contains(user, browser.Get($"/{area}/Profile"));
            var admin = As("Admin");
            // The admin finds the Buy1 entry in Check_buyOld, the Buy entry in adminCheck and the
            // ad in Check_Add.
            Assert.Contains(name + "n", admin.Get("/Admin/Check_buyOld"));
            Assert.Contains(name + "o", admin.Get("/Admin/adminCheck"));
            Assert.Contains(name + "a", admin.Get("/Admin/Check_Add"));
        }
    }
}
