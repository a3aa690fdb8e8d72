<%@ Page Inherits="StandardPay" %>
