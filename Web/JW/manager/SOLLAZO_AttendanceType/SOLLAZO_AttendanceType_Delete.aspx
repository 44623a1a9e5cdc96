<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Delete" %>
